// Stand-in for the NGUI toolkit's UISprite (NGUI not available here): a widget that keeps its atlas and sprite name.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] private UIAtlas m_Atlas;
	[SerializeField] private string m_SpriteName = string.Empty;

	public UIAtlas atlas
	{
		get { return m_Atlas; }
		set { m_Atlas = value; }
	}

	public string spriteName
	{
		get { return m_SpriteName; }
		set { m_SpriteName = value; }
	}
}
