// Stand-in for the NGUI toolkit's UIAtlas (NGUI not available here): the sprite sheet a UISprite draws from; no sprite data here.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
