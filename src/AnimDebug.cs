/*
 * Shows an on-screen Play button that plays this object's legacy animation.
 */
using UnityEngine;

public class AnimDebug : MonoBehaviour
{
	void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 200, 100), "Play"))
		{
			animation.Play();
		}
	}
}
