// Stand-in for the NGUI toolkit's UIWidget (NGUI not available here): the base of the drawn widgets; keeps color, alpha, size and depth.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color m_Color = Color.white;
	[SerializeField] protected int m_Width = 100;
	[SerializeField] protected int m_Height = 100;
	[SerializeField] protected int m_Depth = 0;

	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	// Alpha is the color's alpha, as in NGUI.
	public float alpha
	{
		get { return m_Color.a; }
		set { Color c = m_Color; c.a = value; m_Color = c; }
	}

	public int width
	{
		get { return m_Width; }
		set { m_Width = value; }
	}

	public int height
	{
		get { return m_Height; }
		set { m_Height = value; }
	}

	public int depth
	{
		get { return m_Depth; }
		set { m_Depth = value; }
	}

	// Nothing to snap here: the size stays. Widgets with a texture take its size.
	public virtual void MakePixelPerfect()
	{
	}
}
