// Stand-in for the NGUI toolkit's UIRoot (NGUI not available here): the top of a UI hierarchy; only its enabled flag is used.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
