// Stand-in for the scene-manager library's SSRootScale (library not available here): the UI root's logic size against the real screen.
using UnityEngine;

/// <summary>
/// The UI is laid out on a 640 x 1136 logic area. The whole logic area stays visible: on a screen
/// narrower than 640:1136 the logic height grows, on a wider one the logic width grows.
/// </summary>
public class SSRootScale : MonoBehaviour {
	private const float LOGIC_WIDTH = 640f;
	private const float LOGIC_HEIGHT = 1136f;

	/// <summary>Logic height of the whole screen.</summary>
	public float LogicHeight() {
		return Mathf.Max(LOGIC_HEIGHT, LOGIC_WIDTH * Screen.height / Screen.width);
	}

	/// <summary>Logic width of the whole screen.</summary>
	public float FullLogicWidth() {
		return LogicHeight() * Screen.width / Screen.height;
	}

	/// <summary>Screen width in pixels.</summary>
	public int FullRealWidth() {
		return Screen.width;
	}

	/// <summary>Screen height in pixels.</summary>
	public int FullRealHeight() {
		return Screen.height;
	}

	/// <summary>Pixel width of the 640-wide logic area (the rest are side margins).</summary>
	public float VisibleRealWidth() {
		return LOGIC_WIDTH * Screen.height / LogicHeight();
	}
}
