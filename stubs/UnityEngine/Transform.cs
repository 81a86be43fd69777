// Stand-in for Unity's Transform (engine not available here): parent and ordered children, local
// position, rotation and scale; world values are derived from the parents (no shear, kept simple).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		private Vector3 m_LocalPosition = Vector3.zero;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		// Setting the parent keeps the local values (simpler than Unity, which keeps world values).
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if ((object)m_Parent == (object)value)
				{
					return;
				}
				bool before = gameObject.activeInHierarchy;
				SetParentQuietly(value);
				if (before != gameObject.activeInHierarchy)
				{
					Engine.ActiveChanged(gameObject, !before);
				}
			}
		}

		// Re-links without activation messages (used while building clones and scenes).
		internal void SetParentQuietly(Transform value)
		{
			if ((object)m_Parent != null)
			{
				Engine.RemoveSame(m_Parent.m_Children, this);
			}
			m_Parent = value;
			if ((object)m_Parent != null)
			{
				m_Parent.m_Children.Add(this);
			}
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws the List's ArgumentOutOfRangeException here, while
			// Unity throws its own "child out of bounds" exception.
			return m_Children[index];
		}

		// A direct child by name, or a "a/b" path of children.
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.m_Children)
				{
					if (child.gameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			// Enumerates a copy of the children, so reparenting children inside a foreach does not
			// disturb the loop, unlike Unity, whose enumerator reads the live child list by index.
			return new List<Transform>(m_Children).GetEnumerator();
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 parentScale = (object)m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				return Vector3.Scale(parentScale, localScale);
			}
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return (object)m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 scale = lossyScale;
			return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
		}

		private static float Divide(float value, float by)
		{
			return by == 0f ? 0f : value / by;
		}

	}
}
