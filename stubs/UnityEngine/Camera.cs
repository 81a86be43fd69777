// Stand-in for Unity's Camera (engine not available here): an orthographic camera (half a screen
// high per world unit, as NGUI's) over the fixed screen, used only for point conversions.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int pixelWidth
		{
			get { return Screen.width; }
		}

		public int pixelHeight
		{
			get { return Screen.height; }
		}

		private float PixelsPerUnit
		{
			get { return pixelHeight * 0.5f; }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = position - transform.position;
			return new Vector3(pixelWidth * 0.5f + local.x * PixelsPerUnit, pixelHeight * 0.5f + local.y * PixelsPerUnit, local.z);
		}

		// Nothing here is hit by a ray (see Physics), so the ray needs no place.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray();
		}
	}
}
