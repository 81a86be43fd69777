// Stand-in for Unity's Component (engine not available here): a part of a GameObject, with the
// Unity 4 shortcuts (renderer, collider, camera, animation) answering GetComponent.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_OwnerObject;

		public GameObject gameObject
		{
			get { return m_OwnerObject; }
		}

		public Transform transform
		{
			get { return (object)m_OwnerObject == null ? null : m_OwnerObject.transform; }
		}

		public override string name
		{
			get { return (object)m_OwnerObject == null ? base.name : m_OwnerObject.name; }
			set
			{
				if ((object)m_OwnerObject == null)
				{
					base.name = value;
				}
				else
				{
					m_OwnerObject.name = value;
				}
			}
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return m_OwnerObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return m_OwnerObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return m_OwnerObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return m_OwnerObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			m_OwnerObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			m_OwnerObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

	}
}
