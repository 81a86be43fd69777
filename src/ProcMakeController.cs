/*
 * Drives the screen for one proc. Set stores the proc id, moves an arrow to one of the fixed
 * marker points, shows the recipe's food name and price, and has the slot list redraw from saved
 * state. Make starts the recipe and places it in the first free slot. The instant and plus buttons
 * spend gems through confirmation pop-ups, either to finish at once or to add a slot. A food-done
 * event for this proc redraws the screen and advances the tutorial, choosing the step by whether
 * the instant path was used.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ProcMakeController : SSController
{
    [SerializeField]
    ProcMakeFoodList m_FoodList;

    [SerializeField]
    Transform m_Arrow;
    [SerializeField]
    Transform[] m_ArrowPoints;
    [SerializeField]
    GameObject m_InstantButton;
    [SerializeField]
    UILabel m_FoodName;
    [SerializeField]
    UILabel m_FoodPrice;

    /// <summary>
    /// Raised when an instant purchase is attempted and cleared on a failed purchase or after the
    /// next done event for this proc; OnFoodDone reads it to choose the tutorial step.
    /// </summary>
    bool m_InstantUsed;

    string procId;
    public string ProcId
    {
        get
        {
            return procId;
        }
    }

    public override IEnumerator OnStartWithoutSceneManager()
    {
        // Without a scene manager, the screen opens on proc "1".
        Set("1");
        yield return 0;
    }

    public override void OnSet(object data)
    {
        Set(data);
    }

    void Set(object data)
    {
        // The data passed in must be the proc id as a string; any other type throws on the cast.
        procId = (string)data;

        int id = int.Parse(procId);
        // Proc ids cycle over four arrow points: "1" to "4" map to indices 0 to 3, and "5" wraps
        // back to 0, so at least four points must be assigned.
        id = (id - 1) % 4;
        m_Arrow.localPosition = m_ArrowPoints[id].localPosition;

        Reset();

        // Subscribed here and removed in OnDisable, so done events reach this screen only while it
        // is enabled after a Set.
        SelfProcLogic.onFoodDone += OnFoodDone;
    }

    /// <summary>
    /// Rebuilds price, slot list and instant button from current logic state; called after Set,
    /// after a level-up and after each finished food.
    /// </summary>
    void Reset()
    {
        SetInfo();
        m_FoodList.Set(SelfProcLogic.GetByProcId(procId));
        // The instant button is shown only while this proc is processing.
        m_InstantButton.SetActive(SelfProcLogic.IsProcessing(ProcId));
    }

    void SetInfo()
    {
        RecipeData recipe = Recipe.GetById(ProcId);
        FoodData food = Food.GetById(recipe.FoodId);

        m_FoodName.text = food.Name;
        // The price depends on SelfMoveLogic.IsMovingNow and is shown with thousands separators
        // and a yen suffix.
        int price = SelfShopLogic.Price(food, SelfMoveLogic.IsMovingNow());
        m_FoodPrice.text = price.ToString("N0") + "円";
    }

    public override void OnDisable()
    {
        SelfProcLogic.onFoodDone -= OnFoodDone;
    }

    void OnCloseTap()
    {
        SoundManager.Instance.PlaySE(SE.BUTTON_CLOSE);
        SceneManager.Instance.CloseSubScene();
    }

    void OnInstantTap()
    {
        SoundManager.Instance.PlaySE(SE.BUTTON);
        int gem;
        int time;
        // The gem cost is computed first; an error there shows a notice and stops before any
        // confirmation.
        DataError error = SelfProcLogic.GetGemToInstantMakeFood(ProcId, out time, out gem);
        if(error != DataError.NO_ERROR)
        {
            PopUp.Notify(Global.L(error), "img-error");
            return;
        }

        PopUp.Confirm(Global.L("do you want to buy with gem", gem), delegate()
        {
            // The flag is raised before InstantMakeFood, so a done event raised during or after
            // that call counts as instant. On failure it is cleared and the player is offered the
            // gem store.
            m_InstantUsed = true;
            error = SelfProcLogic.InstantMakeFood(ProcId);
            if(error != DataError.NO_ERROR)
            {
                m_InstantUsed = false;
                PopUp.ConfirmProcNoGem(Global.L(error), delegate()
                {
                	SceneManager.Instance.PopUp(SceneName.GEM_STORE);
                });
            }
            else
            {
                // The gem sound and the analytics event happen only when the instant make
                // succeeds.
                SoundManager.Instance.PlaySE(SE.GEM_USE);
                GoogleAnalytics.SendEvent(
					Localization.instance.Get("action"),
					Localization.instance.Get("ga_instant_make_food"),
                    string.Empty,
					0L);
            }
        }, "img-nyancoin");
    }

    /// <summary>
    /// Starts this proc's recipe. On success the new entry fills the first empty slot, the instant
    /// button appears and true is returned. On error the message goes to NotifyProcNoMat and false
    /// is returned.
    /// </summary>
    public bool Make()
    {
        SelfRecipe recipe;
        DataError error = SelfProcLogic.MakeFood(Recipe.GetById(procId), out recipe);
        if(error == DataError.NO_ERROR)
        {
            m_FoodList.MakeFood(procId, recipe);
            m_InstantButton.SetActive(true);
            return true;
        }
        else
        {
            PopUp.NotifyProcNoMat(Global.L(error));
            return false;
        }
    }

    void OnPlusTap()
    {
        SoundManager.Instance.PlaySE(SE.BUTTON);
        int gem = SelfProcLogic.NextLevelProcGem(procId);
        // A zero gem cost switches to the free-upgrade message instead of a priced one.
        string plusMessage = gem == 0 ? Global.L("do you want to buy it is free") : Global.L("do you want to buy plus with gem", gem);
        PopUp.ConfirmProcExtend(plusMessage, delegate()
        {
            DataError error = SelfProcLogic.LevelProcUp(procId);
            if(error == DataError.NO_ERROR)
            {
                // A successful level-up redraws the screen so the added slot appears.
                Reset();
            }
            else
            {
                PopUp.ConfirmProcNoGem(Global.L(error), delegate()
                {
                    SceneManager.Instance.PopUp(SceneName.GEM_STORE);
                });
            }
        });
    }

    void OnFoodDone(string procId, SelfRecipe recipe)
    {
        // Events for other procs are ignored; the parameter shadows the field, hence this.procId.
        if(this.procId == procId)
        {
			// Any confirmation scene still open, such as the instant-make prompt, is closed before
			// the redraw.
			if(SceneManager.Instance.IsSceneActive(SceneName.CONFIRM))
			{
				SceneManager.Instance.Close(true);
			}
            Reset();

			// Instant completion advances the tutorial with 16 and normal completion with 17; the
			// flag is then cleared for the next food.
			if(m_InstantUsed)
			{
				SSTutorialManager.Instance.NextState(16);
			}
			else
			{
				SSTutorialManager.Instance.NextState(17);
			}
			m_InstantUsed = false;
        }
    }


}
