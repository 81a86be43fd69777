// Stand-in for Unity's Screen (engine not available here): a fixed phone screen, portrait.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width
		{
			get { return 640; }
		}

		public static int height
		{
			get { return 1136; }
		}
	}
}
