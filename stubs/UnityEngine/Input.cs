// Stand-in for Unity's Input (engine not available here): no touch screen, mouse or keyboard; the
// host delivers touches as SendMessage instead.
namespace UnityEngine
{
	public enum KeyCode
	{
		A = 97,
		S = 115
	}

	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static bool GetMouseButton(int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}
	}
}
