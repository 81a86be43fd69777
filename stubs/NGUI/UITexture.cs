// Stand-in for the NGUI toolkit's UITexture (NGUI not available here): a widget that shows one texture.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] private Texture m_Texture;

	public Texture mainTexture
	{
		get { return m_Texture; }
		set { m_Texture = value; }
	}

	// Takes the texture's own size; with no texture the size stays.
	public override void MakePixelPerfect()
	{
		if (m_Texture != null)
		{
			width = m_Texture.width;
			height = m_Texture.height;
		}
		base.MakePixelPerfect();
	}
}
