/*
 * Requirement row for a level-up. It shows a material or food icon from the matching atlas and a
 * "current/require" count, coloured by whether the requirement is met.
 */
using UnityEngine;

public class NekoLevelUpItem : MonoBehaviour
{
	[SerializeField]
	private UIAtlas m_FoodAtlas;

	[SerializeField]
	private UIAtlas m_MatAtlas;

	[SerializeField]
	private UISprite m_SpriteFood;

	[SerializeField]
	private UILabel m_LabelQuantity;

	public void Set(ItemType type, string itemId, int require, long current)
	{
		// Other item types leave the sprite untouched; only MAT and FOOD set atlas, sprite, scale
		// and position.
		switch (type)
		{
		case ItemType.MAT:
			this.m_SpriteFood.atlas = this.m_MatAtlas;
			this.m_SpriteFood.spriteName = Global.MatSpriteNameById(itemId);
			this.m_SpriteFood.MakePixelPerfect();
			this.m_SpriteFood.transform.localScale = Vector3.one * 0.7f;
			this.m_SpriteFood.transform.localPosition = new Vector3(-43f, 7f, 0f);
			break;
		case ItemType.FOOD:
			this.m_SpriteFood.atlas = this.m_FoodAtlas;
			this.m_SpriteFood.spriteName = Global.FoodSpriteNameById(itemId);
			this.m_SpriteFood.MakePixelPerfect();
			this.m_SpriteFood.transform.localScale = Vector3.one * 0.4f;
			this.m_SpriteFood.transform.localPosition = new Vector3(-43f, 0f, 0f);
			break;
		}
		this.m_LabelQuantity.text = current + "/" + require;
		// Met or exceeded shows black and short shows orange-red, so current 3 against require 5
		// gives an orange-red "3/5".
		if (current >= (long)require)
		{
			this.m_LabelQuantity.color = Color.black;
		}
		else
		{
			this.m_LabelQuantity.color = new Color(0.98f, 0.228f, 0f);
		}
	}
}
