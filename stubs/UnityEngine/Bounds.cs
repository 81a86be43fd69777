// Stand-in for Unity's Bounds (engine not available here): an axis-aligned box.
namespace UnityEngine
{
	public struct Bounds
	{
		private Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Extents = size * 0.5f;
		}

		public Vector3 size
		{
			get { return m_Extents * 2f; }
			set { m_Extents = value * 0.5f; }
		}

	}
}
