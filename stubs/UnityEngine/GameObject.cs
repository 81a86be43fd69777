// Stand-in for Unity's GameObject (engine not available here): a named object with a Transform and
// components, active state with OnEnable/OnDisable, Find by name and SendMessage by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		// A blank object standing in for scene content that was never written: it hands out any
		// concrete component asked of it (see Engine.AddFilled).
		internal bool m_IsPlaceholder;
		private Transform m_Transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_OwnerObject = this;
			m_Components.Add(m_Transform);
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.parent)
				{
					if (!t.gameObject.m_ActiveSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			if (before != activeInHierarchy)
			{
				Engine.ActiveChanged(this, !before);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.FindActive(name);
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_IsDestroyed)
				{
					return c;
				}
			}
			// A component that is missing gives null in Unity, but on a live placeholder object
			// this stub adds one of the asked type and answers it.
			if (m_IsPlaceholder && !m_IsDestroyed)
			{
				return Engine.AddFilled(this, type);
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentInChildren(typeof(T)) as T;
		}

		// Searches this object and its active children, depth first, as Unity does.
		public Component GetComponentInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Engine.CollectComponents(this, type, false, found);
			if (found.Count > 0)
			{
				return found[0];
			}
			// When the search finds nothing on a placeholder that is active in the hierarchy, this
			// stub falls back to adding the component to this object, where Unity answers null.
			if (m_IsPlaceholder && activeInHierarchy)
			{
				return GetComponent(type);
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<Component> found = new List<Component>();
			Engine.CollectComponents(this, typeof(T), includeInactive, found);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++)
			{
				result[i] = found[i] as T;
			}
			return result;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, value, options);
		}
	}
}
