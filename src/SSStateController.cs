using UnityEngine;
using System;

/// <summary>
/// A scene controller whose taps are handled by its current state object: the controller's tap
/// handlers pass each tap to CurrentState, and the state decides what the tap does. The controller
/// is in its normal state (NormalStateType) from the start.
/// </summary>
public abstract class SSStateController<T> : SSController where T : class {

	private T m_CurrentState;

	/// <summary>
	/// Made when first asked for, so a tap that comes before Start finds it too.
	/// </summary>
	public T CurrentState {
		get {
			if (m_CurrentState == null) {
				m_CurrentState = (T)Activator.CreateInstance(NormalStateType());
			}
			return m_CurrentState;
		}
	}

	protected abstract Type NormalStateType ();
}
