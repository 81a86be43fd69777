// Stand-in for Unity's physics queries (engine not available here): there are no colliders to hit,
// so a raycast finds nothing.
namespace UnityEngine
{
	public struct Ray
	{
	}

	public struct RaycastHit
	{
		private Collider m_Collider;

		public Collider collider
		{
			get { return m_Collider; }
		}

	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}

	}
}
