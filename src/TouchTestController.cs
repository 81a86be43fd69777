/*
 * Logs the pointer position whenever an OnTouch message reaches this object.
 */
using UnityEngine;

public class TouchTestController : MonoBehaviour 
{
	private void OnTouch()
	{
		Debug.Log( Input.mousePosition );
	}
}
