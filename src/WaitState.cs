using UnityEngine;
using System.Collections;

/// <summary>
/// A tutorial step that waits for the player on one object. SSTutorialManager adds the subclass
/// as a component to the object named ObjectName() once it is shown; the taps that reach that
/// object (OnClick, OnPress, sent to all of its components) reach the subclass too, which calls
/// NextState() when its action is done. IERun starts with the component (a hint such as an
/// arrow). The manager removes the component when the step ends, however it ends.
/// </summary>
public class WaitState : MonoBehaviour {

	/// <summary>
	/// The manager reads the object's name before the component is on it.
	/// </summary>
	public string TargetName () {
		return ObjectName();
	}

	protected virtual string ObjectName () {
		return string.Empty;
	}

	protected virtual void OnClick () {
	}

	protected virtual void OnPress (bool isPressed) {
	}

	protected virtual IEnumerator IERun () {
		yield break;
	}

	void Start () {
		StartCoroutine(IERun());
	}

	/// <summary>
	/// Ends this step. A second call, or one from a step that has ended already, does nothing.
	/// </summary>
	protected void NextState () {
		if (SSTutorialManager.Instance != null) {
			SSTutorialManager.Instance.FinishWait(this);
		}
	}
}
