// Stand-in for the NGUI toolkit's UIButtonMessage (NGUI not available here): a button that sends
// its message to the target object when it is clicked.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}
