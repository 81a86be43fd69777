// Stand-in for Unity's Behaviour (engine not available here): a component that can be switched
// on and off; for scripts that calls OnEnable/OnDisable while the object is active.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_BehaviourEnabled = true;

		public bool enabled
		{
			get { return m_BehaviourEnabled; }
			set
			{
				if (m_BehaviourEnabled == value)
				{
					return;
				}
				m_BehaviourEnabled = value;
				Engine.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_BehaviourEnabled && m_OwnerObject != null && m_OwnerObject.activeInHierarchy; }
		}
	}
}
