// Stand-in for the NGUI toolkit's NGUIMath (NGUI not available here): the math helpers the game calls.
using System;
using UnityEngine;

public static class NGUIMath
{
	// The box around every active widget under 'trans' (itself included), in trans's local space.
	// Widgets are centred on their position (NGUI's default pivot) and sized width x height.
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0)
		{
			return new Bounds(Vector3.zero, Vector3.zero);
		}
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget w in widgets)
		{
			float x = w.width * 0.5f;
			float y = w.height * 0.5f;
			Vector3[] corners = new Vector3[] {
				new Vector3(-x, -y, 0f), new Vector3(-x, y, 0f), new Vector3(x, y, 0f), new Vector3(x, -y, 0f)
			};
			foreach (Vector3 corner in corners)
			{
				Vector3 p = ToAncestor(w.transform, trans, corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}

	// Carries a point from 'from's local space up the parents into 'root's local space.
	private static Vector3 ToAncestor(Transform from, Transform root, Vector3 p)
	{
		for (Transform t = from; t != null && t != root; t = t.parent)
		{
			Vector3 s = t.localScale;
			p = t.localRotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
		}
		return p;
	}
}
