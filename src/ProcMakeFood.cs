/*
 * One proc slot. It shows the food the proc's recipe makes and, when bound to a running
 * SelfRecipe, a countdown that follows that recipe's update and done events. An empty slot shows
 * the recipe's full duration, dimmed to 0.25, and a finished slot is dimmed the same way. Slots
 * without a time label hide the sprite instead of dimming it.
 */
using UnityEngine;

public class ProcMakeFood : MonoBehaviour
{
    [SerializeField]
    UILabel m_TimeLabel;
    [SerializeField]
    UISprite m_Sprite;

    /// <summary>
    /// The bound recipe, or null for an empty slot; handlers are attached to it only while it is
    /// bound.
    /// </summary>
    SelfRecipe m_Data;

    public string ProcId
    {
        get;
        protected set;
    }

    public string FoodId
    {
        get;
        protected set;
    }

    public int Time
    {
        get;
        protected set;
    }

    public void Set(string procId, SelfRecipe data)
    {
        ProcId = procId;
        CreateFood(procId, data);
    }

    /// <summary>
    /// Handlers are detached from the previous recipe before it is replaced, so a rebound slot no
    /// longer follows the old one.
    /// </summary>
    public void CreateFood(string procId, SelfRecipe data)
    {
        if(m_Data != null)
        {
            m_Data.onUpdateTime -= OnUpdateTime;
            m_Data.onDone -= OnDone;
        }
        m_Data = data;

        // The food comes from the proc's recipe, not from the bound data, so empty slots still
        // show it.
        FoodId = Recipe.GetById(procId).FoodId;
        if(m_Data == null)
        {
            SetDefaultTimeLabel();
        }
        else
        {
            SetShowHide(1.0f);
            m_Data.onUpdateTime += OnUpdateTime;
            m_Data.onDone += OnDone;
            SetTimeLabel();
        }
        SetSprite();
    }

    public bool IsEmpty()
    {
        return m_Data == null;
    }

    /// <summary>
    /// An empty slot counts as not done.
    /// </summary>
    public bool IsDone()
    {
        if(m_Data == null)
        {
            return false;
        }
        return m_Data.IsDone();
    }

    /// <summary>
    /// Detaching on disable stops callbacks into an inactive slot; they are attached again only by
    /// a later CreateFood.
    /// </summary>
    void OnDisable()
    {
        if(m_Data != null)
        {
            m_Data.onUpdateTime -= OnUpdateTime;
            m_Data.onDone -= OnDone;
        }
    }

    void OnUpdateTime()
	{
		SetTimeLabel();
	}

	/// <summary>
	/// Dims to 0.25 on completion only when a time label exists; a slot without a label keeps its
	/// sprite visible.
	/// </summary>
	void OnDone()
	{
        if(m_TimeLabel != null)
        {
            SetShowHide(0.25f);
        }
	}

	void SetTimeLabel()
	{
        if(m_TimeLabel == null)
        {
            return;
        }
        if(m_Data == null)
        {
            return;
        }
        Time = m_Data.RemainTime;
        // A remaining time of zero falls back to the full recipe duration, dimmed. A RemainTime of
        // 90 instead shows the countdown at full opacity.
        if(Time == 0)
        {
            SetDefaultTimeLabel();
        }
        else
        {
        	SetShowHide(1.0f);
        	SSTimeTool.SetTimeLabelHourMinuteSeconds(m_TimeLabel, Time, Global.SecondChar);
        }
	}

    void SetDefaultTimeLabel()
    {
    	// Dimming runs before the label check, so a slot without a label still hides its sprite.
    	SetShowHide(0.25f);
        if(m_TimeLabel == null)
        {
            return;
        }

        int time = SelfProcLogic.GetRecipeTime(Recipe.GetById(ProcId));
        SSTimeTool.SetTimeLabelHourMinuteSeconds(m_TimeLabel, time, Global.SecondChar);
    }

    void SetSprite()
    {
        m_Sprite.spriteName = Global.FoodSpriteNameById(FoodId);
    }

    void SetShowHide(float alpha)
    {
		// With a label, both widgets take the alpha. Without one, the sprite stays active only at
		// exactly 1.0, so 0.25 hides it.
		if(m_TimeLabel != null)
		{
			m_Sprite.alpha = alpha;
			m_TimeLabel.alpha = alpha;
		}
		else
		{
			m_Sprite.gameObject.SetActive(alpha == 1.0f);
		}
    }

    void OnTap()
    {
    }
}
