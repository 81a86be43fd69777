/*
 * Forwards the press and drag messages this object receives to the onPress and onDrag delegates,
 * skipping any that are unset.
 */
using UnityEngine;

public class PageItem : MonoBehaviour
{	
	private void OnPress (bool pressed)
	{
		if(onPress != null)
			onPress(pressed);
	}

	private void OnDrag (Vector2 delta)
	{
		if(onDrag != null)
			onDrag(delta);
	}

	public OnPressDelegate onPress;
	public OnDragDelegate onDrag;

	public delegate void OnPressDelegate(bool pressed);
	public delegate void OnDragDelegate(Vector2 delta);	
}
