/*
 * Runs the production side as static state loaded once from PlayerPrefs JSON: procs that each hold
 * a queue of recipes counting down, and a shared stock of finished food. MakeFood spends materials
 * and queues a recipe, the Next path advances time and moves finished recipes into the stock, and
 * TakeFood moves one unit to the truck. Static delegates report when work starts and finishes.
 * Level, purchase and instant-finish calls charge gold or gems first and change state only on
 * success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelfProcLogic
{
    private const string KEY_PROC_DATA = "proc_data";

    /// <summary>
    /// Raised once for each recipe finished in a time step, after its food has been added to
    /// ListFood.
    /// </summary>
    public delegate void OnFoodDoneDelegate(string procId, SelfRecipe recipe);
    public static OnFoodDoneDelegate onFoodDone;
    public delegate void OnStartMakeFirstDelegate(string procId);
    public static OnStartMakeFirstDelegate onStartMakeFirst;
    /// <summary>
    /// Raised when a proc's queue becomes empty in a step that finished at least one recipe.
    /// </summary>
    public delegate void OnFinishMakeAllDelegate(string procId);
    public static OnFinishMakeAllDelegate onFinishMakeAll;
    /// <summary>
    /// onStartMake and onFinishMake cover all procs together: the first fires when work starts
    /// while every proc was idle, and the second when a step finishes something and leaves every
    /// proc idle.
    /// </summary>
    public delegate void OnStartMakeDelegate();
    public static OnStartMakeDelegate onStartMake;
    public delegate void OnFinishMakeDelegate();
    public static OnFinishMakeDelegate onFinishMake;

    private static SelfProcs m_Procs;
    public static SelfProcs Procs { get { return m_Procs; } }

    /// <summary>
    /// Runs on first use of the class. A missing saved string keeps the default levels and empty
    /// lists, and AutoAddProcByLevel then creates the procs the level allows.
    /// </summary>
    static SelfProcLogic()
    {
        m_Procs = new SelfProcs();
        var str = PlayerPrefs.GetString(KEY_PROC_DATA);
        if (!string.IsNullOrEmpty(str))
        {
            m_Procs.FromDict(str.dictionaryFromJson());
        }

        AutoAddProcByLevel();
    }

    /// <summary>
    /// Creates only missing keys "1" through ProcLevel, so saved queues are kept; with ProcLevel 3
    /// and only "1" saved, "2" and "3" are added.
    /// </summary>
    private static void AutoAddProcByLevel()
    {
        for (int i = 1; i <= m_Procs.ProcLevel; i++)
        {
            var key = i.ToString();
            if (!m_Procs.ListProc.ContainsKey(key))
            {
                m_Procs.ListProc.Add(i.ToString(), new SelfProc(i.ToString()));
            }
        }
    }

    public static void NextSeconds(DateTime last, DateTime cur)
    {
        SelfBaseLogic.NextSeconds(last, cur, Next);
    }

    /// <summary>
    /// Every proc advances by the same count, after the SelfMoveLogic call chosen by isMoving.
    /// </summary>
    private static void Next(int count, bool isMoving = false)
    {
        if (isMoving)
        {
            SelfMoveLogic.SetNormalToProc();
        }
        else
        {
            SelfMoveLogic.SetProcToNormal();
        }
        
        foreach (var item in m_Procs.ListProc)
        {
            NextBase(item.Key, count, isMoving);
        }
    }

    private static void NextProc(string procId, int count, bool isMoving = false)
    {
        if (isMoving)
        {
            SelfMoveLogic.SetNormalToProc();
        }
        else
        {
            SelfMoveLogic.SetProcToNormal();
        }

        NextBase(procId, count, isMoving);
    }

    /// <summary>
    /// Recipes in a proc run in sequence, the same scheme as SelfFood.NextSeconds. With times
    /// [30,50] and count 40, the first finishes and the second gets 10 seconds and is left at 40.
    /// </summary>
    private static void NextBase(string procId, int count, bool isMoving = false)
    {
        List<SelfRecipe> listDone = new List<SelfRecipe>();
        int totalTime = 0;
        
        foreach (var recipe in m_Procs.ListProc[procId].ListRecipe)
        {
            int countInRecipe = count - totalTime;
            // A negative share means earlier recipes used up every second, so later ones stay
            // untouched. A zero share still reaches its recipe and changes nothing.
            if (countInRecipe < 0)
            {
                break;
            }
            totalTime += recipe.RemainTime;
            recipe.NextSeconds(countInRecipe);
            if (recipe.IsDone())
            {
                listDone.Add(recipe);
            }
        }

        // Done recipes are removed in a second loop because removing from ListRecipe inside the
        // foreach over it would throw InvalidOperationException.
        foreach (var done in listDone)
        {
            m_Procs.ListProc[procId].ListRecipe.Remove(done);

            var recipe = Recipe.GetById(done.Id);
            // Each finished recipe adds DEFAULT_QUANTITY_PROC_TO units of its FoodId to the shared
            // stock and to the proc's TotalFood.
            m_Procs.ListFood.AddValue(recipe.FoodId, Default.DEFAULT_QUANTITY_PROC_TO);
            m_Procs.ListProc[procId].TotalFood += Default.DEFAULT_QUANTITY_PROC_TO;
            if (onFoodDone != null)
            {
                onFoodDone(procId, done);
            }
        }

        if (listDone.Count > 0 && m_Procs.ListProc[procId].ListRecipe.Count == 0)
        {
            //proc done all recipe
            if (onFinishMakeAll != null)
            {
                onFinishMakeAll(procId);
            }            
        }

        if (listDone.Count > 0 && IsNoProcessing())
        {
            //proc done all recipe
            if (onFinishMake != null)
            {
                onFinishMake();
            }
        }

        listDone.Clear();
    }

    /// <summary>
    /// MatId and MatQuantity are paired by index. An empty list needs nothing and returns true.
    /// </summary>
    public static bool IsEnoughMat(RecipeData recipe)
    {
        List<string> listMat = recipe.MatId;
        List<int> listMatNum = recipe.MatQuantity;
        for (int i = 0; i < listMat.Count; i++)
        {
            var quantityHas = SelfTruckLogic.MatQuantity(listMat[i]);
            var quantityNeed = listMatNum[i];
            if (quantityHas < quantityNeed)
            {
                return false;
            }
        }

        return true;
    }

    private static void RemoveMat(RecipeData recipe)
    {
        List<string> listMat = recipe.MatId;
        List<int> listMatNum = recipe.MatQuantity;
        for (int i = 0; i < listMat.Count; i++)
        {
            SelfTruckLogic.RemoveMat(listMat[i], listMatNum[i]);
        }
    }

    private static int TotalRecipeAllProc()
    {
        int total = 0;
        foreach (var proc in m_Procs.ListProc)
        {
            total += proc.Value.ListRecipe.Count;
        }
        return total;
    }

    private static int TotalFood()
    {
        int total = 0;
        foreach (var food in m_Procs.ListFood)
        {
            total += food.Value;
        }
        return total;
    }

    /// <summary>
    /// Queued recipes count as the food they will produce. For example, 10 in stock plus 2 queued
    /// recipes with DEFAULT_QUANTITY_PROC_TO of 5 gives 20.
    /// </summary>
    private static int TotalRecipeAndFood()
    {
        return TotalFood()
                    + TotalRecipeAllProc() * Default.DEFAULT_QUANTITY_PROC_TO;
    }

    /// <summary>
    /// The proc is looked up by recipe.Id, so each recipe id must also be a proc key. The checks
    /// run in order: slot limit, total capacity, then materials. Materials are spent only after all
    /// three pass.
    /// </summary>
    public static DataError MakeFood(RecipeData recipe, out SelfRecipe selfRecipe)
    {
        // Read before the recipe is queued so that onStartMake fires only when every proc was idle
        // beforehand.
        bool isNothingProcess = IsNoProcessing();
        var proc = m_Procs.ListProc[recipe.Id];
        if (proc.ListRecipe.Count == proc.ProcLevel)
        {
            selfRecipe = null;
            return DataError.FULL_FOOD;
        }
        // Rejects the recipe if the stock, plus queued output, plus this recipe's output would
        // exceed DEFAULT_PROC_TOTAL_CAPACITY.
        if (TotalRecipeAndFood() + Default.DEFAULT_QUANTITY_PROC_TO > Default.DEFAULT_PROC_TOTAL_CAPACITY) {
            selfRecipe = null;
            return DataError.FULL_FOOD_TOTAL;
        }
        if (!IsEnoughMat(recipe))
        {
            selfRecipe = null;
            return DataError.NOT_ENOUGH_MATERIAL;
        }

        RemoveMat(recipe);

        selfRecipe = new SelfRecipe();
        selfRecipe.Id = recipe.Id;
        selfRecipe.RemainTime = GetRecipeTime(recipe);
        var procId = selfRecipe.Id;
        m_Procs.ListProc[procId].ListRecipe.Add(selfRecipe);

        if (m_Procs.ListProc[procId].ListRecipe.Count == 1)
        {
            ProcManager.Instance.ResetToTimeNow();
        }

        //proc after start make
        if (proc.ListRecipe.Count == 1)
        {
            if(onStartMakeFirst != null)
                onStartMakeFirst(proc.Id);
        }
        if (isNothingProcess)
        {
            if(onStartMake != null)
                onStartMake();
        }

        return DataError.NO_ERROR;
    }

    /// <summary>
    /// Scales recipe.Time by one minus the neko and move reductions. The move part applies only
    /// while moving, and the factor is raised to at least Global.MIN_SPEED_REMAIN. For example,
    /// Time 100 with neko 0.2 and move 0.1 while moving gives a factor of 0.7 and 70 seconds.
    /// </summary>
    public static int GetRecipeTime(RecipeData recipe)
    {
        float nekoP = 0;
        float moveP = 0;
        GetProbability(out nekoP, out moveP);
        if (!SelfMoveLogic.IsMovingNow())
        {
            moveP = 0;
        }
        float multi = 1f - nekoP - moveP;
        if (multi < Global.MIN_SPEED_REMAIN)
        {
            multi = Global.MIN_SPEED_REMAIN;
        }
        return Mathf.RoundToInt((recipe.Time * multi));

    }

    /// <summary>
    /// foodId must already be a ListFood key, because the indexer is read unchecked.
    /// </summary>
    public static DataError TakeFood(string foodId)
    {
        if (m_Procs.ListFood[foodId] <= 0)
        {
            return DataError.NO_FOOD_TO_TAKE;
        }
        m_Procs.ListFood[foodId]--;
        SelfTruckLogic.AddFood(foodId, 1, true);
        return DataError.NO_ERROR;
    }

    public static SelfProc GetByProcId(string procId)
    {
        if (!m_Procs.ListProc.ContainsKey(procId))
        {
            return null;
        }
        return m_Procs.ListProc[procId]; 
    }

    public static int Level()
    {
        return m_Procs.ProcLevel;
    }

    public static int LevelProc(string procId)
    {
        if (!m_Procs.ListProc.ContainsKey(procId))
        {
            return 0;
        }
        return m_Procs.ListProc[procId].ProcLevel;
    }

    public static bool IsLevelProcMax(string procId)
    {
        if (!m_Procs.ListProc.ContainsKey(procId))
        {
            return false;
        }        
        return m_Procs.ListProc[procId].ProcLevel == Default.DEFAULT_PROC_SLOT_MAX;
    }

    /// <summary>
    /// procId must exist. The price comes from the ProcSlot row for the next level, and the level
    /// rises and the game saves only if UpdateGem returns NO_ERROR.
    /// </summary>
    public static DataError LevelProcUp(string procId)
    {
        if (m_Procs.ListProc[procId].ProcLevel == Default.DEFAULT_PROC_SLOT_MAX)
        {
            return DataError.PROC_MAX_ALREADY;
        }
        var next = m_Procs.ListProc[procId].ProcLevel + 1;
        var procSlot = ProcSlot.GetDataById(next.ToString());
        var ret = SelfCommonLogic.UpdateGem(-1 * procSlot.Gem);
        if (ret != DataError.NO_ERROR)
            return ret;

        m_Procs.ListProc[procId].ProcLevel++;
        GameManager.Instance.Save();
        return DataError.NO_ERROR;
    }

    public static int NextLevelProcGem(string procId)
    {
        if (m_Procs.ListProc[procId].ProcLevel == Default.DEFAULT_PROC_SLOT_MAX)
        {
            return 0;
        }
        var next = m_Procs.ListProc[procId].ProcLevel + 1;
        var procSlot = ProcSlot.GetDataById(next.ToString());
        return procSlot.Gem;
    }

    /// <summary>
    /// The gold price comes from the StoreProc row for the next level. On success,
    /// AutoAddProcByLevel creates the new proc before saving.
    /// </summary>
    public static DataError BuyNewProc()
    {
        if (m_Procs.ProcLevel == StoreProc.GetMaxLevel())
        {
            return DataError.BOUGHT_ALL_PROCS;
        }
        var procData = StoreProc.GetDataByLevel(m_Procs.ProcLevel + 1);
        var ret = SelfCommonLogic.UpdateGold(-1 * procData.Gold);
        if (ret == DataError.NO_ERROR)
        {
            m_Procs.ProcLevel++;
            AutoAddProcByLevel();
            SelfNoteLogic.SetProc(true);
            GameManager.Instance.Save();
            return DataError.NO_ERROR;
        }
        return ret;

    }

    public static bool IsBoughtAllProcs()
    {
        return m_Procs.ProcLevel == StoreProc.GetMaxLevel();
    }

    public static NekoProcData GetLevelNekoData()
    {
        return NekoProc.GetDataByLevel(m_Procs.NekoLevel);
    }

    public static NekoProcData GetNextLevelNekoData()
    {
        return NekoProc.GetDataByLevel(m_Procs.NekoLevel + 1);
    }

    public static bool IsNekoMaxLevel()
    {
        return m_Procs.NekoLevel == NekoProc.GetMaxLevel();
    }

    public static DataError InstantMakeFood(string procId)
    {
        int totalRemainSecond = 0;
        int totalGem = 0;
 
        DataError ret = GetGemToInstantMakeFood(procId, out totalRemainSecond, out totalGem);
        if (ret != DataError.NO_ERROR){
            return ret;
        }

        ret = SelfCommonLogic.UpdateGem(-1* totalGem);
        if (ret != DataError.NO_ERROR)
        {
            return ret;
        }


        // Advancing only this proc by the first recipe's remaining seconds finishes exactly that
        // recipe; later recipes get a zero share.
        NextProc(procId, totalRemainSecond, SelfMoveLogic.IsMovingNow());
        GameManager.Instance.Save();
        return DataError.NO_ERROR;        

    }

    /// <summary>
    /// Only the first queued recipe is priced. Seconds round up to whole minutes, the first minute
    /// costs 1 gem and each further minute costs GEM_INSTANT_MAKE_FOOD, truncated to int. For
    /// example, 61 seconds gives 60/60+1 = 2 minutes, for GEM_INSTANT_MAKE_FOOD * 1 + 1 gems.
    /// </summary>
    public static DataError GetGemToInstantMakeFood(string procId, out int totalRemainSecond, out int totalGem)
    {
        totalRemainSecond = 0;
        totalGem = 0;

        var proc = GetByProcId(procId);
        if (proc.ListRecipe.Count == 0)
        {
            return DataError.INSTANT_BUT_NOTHING_MAKE;
        }

        var recipe = proc.ListRecipe[0];
        totalRemainSecond = recipe.RemainTime;
        if (totalRemainSecond == 0)
        {
            return DataError.INSTANT_BUT_IT_DONE;
        }

        float gemOneMin = Instant.GEM_INSTANT_MAKE_FOOD;
        int remainMin = totalRemainSecond-1;
        remainMin = remainMin / 60 + 1;
        totalGem = (int)(gemOneMin * (remainMin - 1)) + 1;
        return DataError.NO_ERROR;
    }

    public static bool IsProcessing(string procId)
    {
        return m_Procs.ListProc[procId].ListRecipe.Count > 0;
    }

    public static bool IsNoProcessing()
    {
        foreach (var proc in m_Procs.ListProc)
        {           
            if (proc.Value.ListRecipe.Count > 0)
            {
                return false;
            }
        }
        return true;
    }

    public static int CurrentNekoSpeed()
    {
        var nekoData = NekoProc.GetDataByLevel(Procs.NekoLevel);
        // The 0.001 pushes values such as 0.29999 past the rounding edge so the percentage shows
        // 30.
        return Mathf.RoundToInt((nekoData.FoodMakeTimeDown + 0.001f) * 100);
    }

    /// <summary>
    /// Procs run in parallel, so this returns the largest per-proc sum rather than the grand total;
    /// queues [30,50] and [100] give 100.
    /// </summary>
    public static int TotalRemainTime()
    {
        int max = 0;
        foreach (var item in m_Procs.ListProc)
        {
            int total = 0;
            foreach (var recipe in item.Value.ListRecipe)
            {
                total += recipe.RemainTime;
            }
            if (total > max)
            {
                max = total;
            }
        }
        return max;
    }

    /// <summary>
    /// The move reduction stays 0 when SelfMoveLogic has no move data. The neko reduction comes
    /// from the current NekoLevel.
    /// </summary>
    private static void GetProbability(out float nekoP, out float moveP)
    {
        var nekoData = NekoProc.GetDataByLevel(m_Procs.NekoLevel);
        float moveVal = 0f;
        var data = SelfMoveLogic.GetMoveData();
        if (data != null)
        {
            moveVal = data.FoodMakeTimeDown;
        }
        nekoP = nekoData.FoodMakeTimeDown;
        moveP = moveVal;
    }
    /// <summary>
    /// Uses NekoLevel + 1 as the new level, so it belongs before NekoLevel is raised; called
    /// afterwards, it would apply a level beyond the new one.
    /// </summary>
    public static void ChangeAllRemainTimeNekoLevelUp()
    {
        var newNekoP = NekoProc.GetDataByLevel(m_Procs.NekoLevel + 1).FoodMakeTimeDown;
        ChangeAllRemainTime((time) =>
        {
            return SelfBaseLogic.ToNekoLevelUp(time, newNekoP, GetProbability);
        });
    }

    public static void ChangeAllRemainTimeToNormal()
    {
        ChangeAllRemainTime((time) =>
        {
            return SelfBaseLogic.MovingToNormal(time, GetProbability);
        });
    }

    public static void ChangeAllRemainTimeToMoving()
    {
        ChangeAllRemainTime((time) =>
        {
            return SelfBaseLogic.NormalToMoving(time, GetProbability);
        });
    }

    public delegate int TimeChangeDelegate(int time);
    /// <summary>
    /// Rewrites RemainTime for every queued recipe in every proc through timeChange.
    /// </summary>
    public static void ChangeAllRemainTime(TimeChangeDelegate timeChange)
    {
        foreach (var proc in m_Procs.ListProc)
        {
            foreach (var recipe in proc.Value.ListRecipe)
            {
                recipe.RemainTime = timeChange(recipe.RemainTime);
            }
        }
    }  

    /// <summary>
    /// Writes the whole state under the key the static constructor reads.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetString(KEY_PROC_DATA, MiniJSON.Json.Serialize(m_Procs.ToDict()));
    }

    
}
