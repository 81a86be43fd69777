/*
 * One selectable food row. Set stores the id and shows its sprite and quantity, and OnTap passes
 * that id to onSelectFood, which LineUpController subscribes to.
 */
using UnityEngine;

public class LineUpFood : MonoBehaviour
{
	public delegate void OnSelectFoodDelegate(string id);

	public LineUpFood.OnSelectFoodDelegate onSelectFood;

	[SerializeField]
	private UISprite m_Sprite;

	[SerializeField]
	private UILabel m_LabelQuantity;

	private string m_Id;

	public void Set(string id, long quantity)
	{
		this.m_Id = id;
		this.m_Sprite.spriteName = Global.FoodSpriteNameById(id);
		this.m_LabelQuantity.text = quantity.ToString();
	}

	private void OnTap()
	{
		if (this.onSelectFood != null)
		{
			this.onSelectFood(this.m_Id);
		}
	}
}
