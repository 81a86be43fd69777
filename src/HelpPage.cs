/*
 * Help page that shows the texture at the int index passed as its page parameter; m_Textures needs
 * one entry for each page index.
 */
using UnityEngine;

public class HelpPage : PageContent
{
	[SerializeField]
	private Texture2D[] m_Textures;

	[SerializeField]
	private UITexture m_Texture;

	protected override bool Set()
	{
		int index = (int)this.pageParam;
		this.m_Texture.mainTexture = this.m_Textures[index];
		return true;
	}
}
