/*
 * Relays a touch to a configured method name. When an OnTouch message reaches this component while
 * it is enabled, Send calls functionName by SendMessage on the target, or on it and its
 * descendants, passing this GameObject as the argument.
 */
using UnityEngine;

public class SSButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnTouch,
	}
	public GameObject target;
	public string functionName;
	public Trigger trigger;
	public bool includeChildren;
	public bool useTouch = true;

	public void OnTouch()
	{
		if (enabled && trigger == Trigger.OnTouch)
		{
			Send();
		}
	}

	private void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		// An unassigned target falls back to this object, and that choice is kept.
		if (target == null) target = gameObject;
		if (includeChildren)//trueの場合一応残しておく
		{
			Transform[] transforms = target.GetComponentsInChildren<Transform>();
			for (int i = 0, imax = transforms.Length; i < imax; ++i)
			{
				Transform t = transforms[i];
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
