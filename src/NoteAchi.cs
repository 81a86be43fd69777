/*
 * Fills one achievement row: the player's current count for the achievement's tag, then, for the
 * next tier, its gem reward, requirement text and a gift icon at full opacity once SelfNoteLogic
 * reports the requirement met. Tapping passes the row to onTap.
 */
using UnityEngine;

public class NoteAchi : MonoBehaviour
{
	public delegate void OnTapDelegate(NoteAchi achi);
	public OnTapDelegate onTap;

	[SerializeField]
	private UILabel m_LabelDescription;
	[SerializeField]
	private UILabel m_LabelMyQuantity;
	[SerializeField]
	private UILabel m_LabelGemBonus;
	[SerializeField]
	private UISprite m_SpriteGift;

	public string Tag
	{
		get;
		protected set;
	}

	public void Set(int id)
	{
		Tag = Achievement.Data[id].Tag;
		long currentQuantity = SelfNoteLogic.GetQuantityByTag(Tag);

		AchievementData data = Achievement.Data[id];
		m_LabelMyQuantity.text = string.Format(data.Self, currentQuantity.ToString());

		// The stored tier for the tag plus one is the tier shown. With three RequireQuantity
		// entries, a stored 2 gives nextTier 3, which equals the count, so reward, description and
		// gift are hidden.
		int nextTier = SelfNoteLogic.Note.ListAchievement[Tag] + 1;
		if(nextTier == data.RequireQuantity.Count)
		{
			m_LabelGemBonus.gameObject.SetActive(false);
			m_LabelDescription.gameObject.SetActive(false);
			m_SpriteGift.gameObject.SetActive(false);
			// completed
		}
		else
		{
			m_LabelGemBonus.text = data.Gem[nextTier].ToString();
			m_LabelDescription.text = string.Format(data.Description, data.RequireQuantity[nextTier]);
			bool enough = SelfNoteLogic.IsEnoughAchi(Tag);
			m_SpriteGift.alpha = enough ? 1.0f : 0.5f;
		}
	}

	private void OnTap()
	{
		if(onTap != null)
		{
			onTap(this);
		}
	}
}
