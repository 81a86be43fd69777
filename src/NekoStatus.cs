/*
 * Status card for a cat. The public Set maps KURO, MIRO and MIKE to a Nekos id and a localization
 * key, and any other type changes nothing. The private overload fills the sprite, name,
 * description, speed and target labels from these values.
 */
using UnityEngine;

public class NekoStatus : MonoBehaviour
{
	[SerializeField]
	private UISprite m_SpriteNeko;

	[SerializeField]
	private UILabel m_NekoName;

	[SerializeField]
	private UILabel m_Target;

	[SerializeField]
	private UILabel m_Speed;

	[SerializeField]
	private UILabel m_Description;

	public void Set(NekoType type, int speed, bool isLevelmax = false)
	{
		switch (type)
		{
		case NekoType.KURO:
			this.Set(type, speed, isLevelmax, "1", "collect");
			break;
		case NekoType.MIRO:
			this.Set(type, speed, isLevelmax, "2", "sell");
			break;
		case NekoType.MIKE:
			this.Set(type, speed, isLevelmax, "3", "make");
			break;
		}
	}

	private void Set(NekoType type, int speed, bool isLevelMax, string nekoId, string locType)
	{
		this.m_SpriteNeko.spriteName = Global.NekoStatusSpriteNameByType(type);
		this.m_SpriteNeko.MakePixelPerfect();
		// Caps the sprite at 100 pixels high while keeping its aspect: a 150×200 sprite gives
		// aspect 0.75 and ends up 75×100.
		if (this.m_SpriteNeko.height > 100)
		{
			float aspect = (float)this.m_SpriteNeko.width / (float)this.m_SpriteNeko.height;
			this.m_SpriteNeko.height = 100;
			this.m_SpriteNeko.width = Mathf.RoundToInt(aspect * 100f);
		}
		NekosData nekoData = Nekos.GetById(nekoId);
		this.m_NekoName.text = nekoData.Name;
		this.m_Description.text = nekoData.Description;
		this.m_Speed.text = Localization.instance.Get(locType) + Global.L("speed", new object[0]) + ": " + speed;
		// m_Target is optional. When it is assigned it shows the action target text, or the
		// level-max text if isLevelMax is set.
		if (this.m_Target != null)
		{
			if (!isLevelMax)
			{
				this.m_Target.text = Localization.instance.Get(locType) + Global.L("target", new object[0]);
			}
			else
			{
				this.m_Target.text = Global.L("LEVEL MAX", new object[0]);
			}
		}
	}
}
