/*
 * Runs the order board, a set of numbered slots plus at most one special order, all held in one
 * shared SelfOrders loaded from PlayerPrefs the first time the class is used. NextOrder fills free
 * slots with random orders for the current process level. FinishOrder and DeleteOrder stamp a
 * FinishTime, and NextOrderRemain later frees stamped slots. Each normal finish counts toward a
 * special, which CreateSpecial opens and NextSpecial counts down until it is finished or times
 * out. Finish checks and consumes truck food and queues gold with the shop, and the callbacks let
 * the UI follow each change.
 */
using UnityEngine;
using MiniJSON;
using System;
using System.Collections.Generic;

public class SelfOrderLogic
{
    private const string KEY_ORDER_DATA = "order_data";

    // Orders
    public delegate void OnCreateOrderDelegate(string slotId);
    public static OnCreateOrderDelegate onCreateOrder;
    public delegate void OnFinishOrderDelegate(string slotId, int gold);
    public static OnFinishOrderDelegate onFinishOrder;
    public delegate void OnDeleteOrderDelegate(string slotId);
    public static OnDeleteOrderDelegate onDeleteOrder;

    // Specials
    public delegate void OnSpecialWillAppearDelegate();
    public static OnSpecialWillAppearDelegate onSpecialWillAppear;
    public delegate void OnSpecialAppearDelegate();
    public static OnSpecialAppearDelegate onSpecialAppear;
    public delegate void OnSpecialFinishDelegate(int gold);
    public static OnSpecialFinishDelegate onSpecialFinish;
    public delegate void OnSpecialTimeOutDelegate();
    public static OnSpecialTimeOutDelegate onSpecialTimeOut;
    public delegate void OnSpecialTimeUpdateDelegate(int remainTime);
    public static OnSpecialTimeUpdateDelegate onSpecialTimeUpdate;

    private static SelfOrders m_Orders;

    static SelfOrderLogic()
    {
        m_Orders = new SelfOrders();
        string str = PlayerPrefs.GetString(KEY_ORDER_DATA);
        if (!string.IsNullOrEmpty(str))
        {
            m_Orders.FromDict(MiniJsonExtension.dictionaryFromJson(str));
        }
    }

    public static SelfOrders Orders
    {
        get { return m_Orders; }
    }

    /// <summary>
    /// Each pass fills the lowest free slot of "1" to DEFAULT_ORDER_MAX. With four slots and "1"
    /// and "3" taken, a count of 2 fills "2" and then "4". If no order fits the process level, the
    /// inner loop stops without filling anything. Finished orders still occupy their slots until
    /// NextOrderRemain removes them.
    /// </summary>
    public static void NextOrder(int count)
    {
        for (int index = 0; index < count; index++)
        {
            if (IsFullSlot())
                break;

            for (int slot = 0; slot < Default.DEFAULT_ORDER_MAX; slot++)
            {
                string slotId = (slot + 1).ToString();
                if (!m_Orders.ListOrder.ContainsKey(slotId))
                {
                    List<OrderData> filtered = Order.GetByProcLevel(SelfProcLogic.Procs.ProcLevel);
                    if (filtered.Count > 0)
                    {
                        int select = UnityEngine.Random.Range(0, filtered.Count);
                        SelfOrder order = new SelfOrder();
                        order.Id = filtered[select].Id;
                        order.FinishTime = Global.MaxDateTime;
                        m_Orders.ListOrder.Add(slotId, order);
                        if (onCreateOrder != null)
                            onCreateOrder(slotId);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Subtracts count from RemainTime, clamped at zero. With RemainTime 5 and a count of 8 the
    /// special times out and is cleared after onSpecialTimeOut. With 10 and 3, listeners get 7.
    /// </summary>
    public static void NextSpecial(int count)
    {
        if (m_Orders.OrderSpecial != null)
        {
            int remainTime = m_Orders.OrderSpecial.RemainTime;
            if (remainTime < count)
            {
                m_Orders.OrderSpecial.RemainTime = 0;
            }
            else
            {
                m_Orders.OrderSpecial.RemainTime = remainTime - count;
            }

            if (m_Orders.OrderSpecial.RemainTime == 0)
            {
                if (onSpecialTimeOut != null)
                    onSpecialTimeOut();
                m_Orders.OrderSpecial = null;
            }
            else
            {
                if (onSpecialTimeUpdate != null)
                    onSpecialTimeUpdate(m_Orders.OrderSpecial.RemainTime);
            }
        }
    }

    /// <summary>
    /// Removes a finished or deleted order once at least half of DEFAULT_ORDER_DELAY seconds have
    /// passed since its FinishTime; a delay of 60 frees the slot after 30 seconds.
    /// </summary>
    public static void NextOrderRemain(DateTime cur)
    {
        // Keys are collected first because removing from a Dictionary while enumerating it throws.
        List<string> listKeyDelete = new List<string>();
        foreach (var pair in m_Orders.ListOrder)
        {
            if (pair.Value.FinishTime != Global.MaxDateTime)
            {
                TimeSpan delta = cur - pair.Value.FinishTime;
                if (delta.TotalSeconds >= Default.DEFAULT_ORDER_DELAY / 2)
                {
                    listKeyDelete.Add(pair.Key);
                }
            }
        }

        foreach (string key in listKeyDelete)
        {
            m_Orders.ListOrder.Remove(key);
        }
    }

    public static void SelectOrder(string slotId)
    {
        if (!m_Orders.ListOrder.ContainsKey(slotId))
            return;
        m_Orders.ListOrder[slotId].IsNew = false;
    }

    public static DataError FinishOrder(string slotId)
    {
        // A finished or deleted order waits in its slot until NextOrderRemain frees it.
        if (!m_Orders.ListOrder.ContainsKey(slotId) || m_Orders.ListOrder[slotId].FinishTime != Global.MaxDateTime)
            return DataError.ORDER_NOT_EXIST;

        OrderData data = Order.GetById(m_Orders.ListOrder[slotId].Id);
        // Finish returns an error and changes nothing when food is short, so the slot stays open.
        DataError error = Finish(data);
        if (error != DataError.NO_ERROR)
            return error;

        // Progress toward a special counts only while none is active. onSpecialWillAppear fires on
        // every finish at or above the threshold until CreateSpecial resets the count.
        if (m_Orders.OrderSpecial == null)
        {
            m_Orders.TotalCurrentFinish++;
            if (m_Orders.TotalCurrentFinish >= Default.DEFAULT_ORDER_SPECIAL)
            {
                if (onSpecialWillAppear != null)
                    onSpecialWillAppear();
            }
        }

        // Listeners run before the FinishTime stamp, so they still see the order as open.
        if (onFinishOrder != null)
            onFinishOrder(slotId, data.Price);

        m_Orders.ListOrder[slotId].FinishTime = GameManager.Instance.TimeNow();

        return DataError.NO_ERROR;
    }

    /// <summary>
    /// Marks the order as done without using food or paying gold. NextOrderRemain then frees the
    /// slot like a finished one.
    /// </summary>
    public static DataError DeleteOrder(string slotId)
    {
        if (!m_Orders.ListOrder.ContainsKey(slotId))
            return DataError.ORDER_NOT_EXIST;

        if (onDeleteOrder != null)
            onDeleteOrder(slotId);

        m_Orders.ListOrder[slotId].FinishTime = GameManager.Instance.TimeNow();

        return DataError.NO_ERROR;
    }

    /// <summary>
    /// Picks a random special for the current process level and restarts the normal-finish count
    /// from zero.
    /// </summary>
    public static DataError CreateSpecial()
    {
        if (m_Orders.OrderSpecial == null)
        {
            List<OrderSpecialData> filtered = OrderSpecial.GetByProcLevel(SelfProcLogic.Procs.ProcLevel);
            int select = UnityEngine.Random.Range(0, filtered.Count);
            SelfOrderSpecial order = new SelfOrderSpecial();
            order.Id = filtered[select].Id;
            order.RemainTime = filtered[select].Time;
            order.FinishTime = Global.MaxDateTime;
            m_Orders.OrderSpecial = order;
            m_Orders.TotalCurrentFinish = 0;

            if (onSpecialAppear != null)
                onSpecialAppear();

            return DataError.NO_ERROR;
        }
        return DataError.ORDER_SPECIAL_EXIST;
    }

    public static void SelectSpecial()
    {
        if (m_Orders.OrderSpecial == null)
            return;

        m_Orders.OrderSpecial.IsNew = false;
    }

    public static DataError FinishSpecial()
    {
        if (m_Orders.OrderSpecial == null)
            return DataError.ORDER_NOT_EXIST;

        OrderSpecialData data = OrderSpecial.GetById(m_Orders.OrderSpecial.Id);
        // Finish already saves once. The save below also records the cleared special and the new
        // total.
        DataError error = Finish(data);
        if (error != DataError.NO_ERROR)
            return error;

        m_Orders.TotalSpecialFinish++;
        // Achievement
        SelfNoteLogic.SetAchi(SelfNoteLogic.ACHI_SPECIAL_ORDER, m_Orders.TotalSpecialFinish);

        if (onSpecialFinish != null)
            onSpecialFinish(data.Price);

        m_Orders.OrderSpecial = null;

        GameManager.Instance.Save();

        return DataError.NO_ERROR;
    }

    /// <summary>
    /// Unlike NextSpecial, the special is cleared before onSpecialTimeOut runs, so listeners see no
    /// active special.
    /// </summary>
    public static void SpecialTimeOut()
    {
        m_Orders.OrderSpecial = null;
        if (onSpecialTimeOut != null)
            onSpecialTimeOut();
    }

    /// <summary>
    /// Covers a threshold that was reached but not acted on before the last save. Returns true when
    /// a special was opened.
    /// </summary>
    public static bool CheckSpecialOnStart()
    {
        if (m_Orders.TotalCurrentFinish >= Default.DEFAULT_ORDER_SPECIAL && m_Orders.OrderSpecial == null)
        {
            CreateSpecial();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks every ingredient before removing any, so a shortage leaves the truck untouched. Gold
    /// goes to the shop's waiting gold rather than straight to the player.
    /// </summary>
    private static DataError Finish(OrderData data)
    {
        int count = data.FoodId.Count;
        bool isEnough = true;
        for (int item = 0; item < count; item++)
        {
            if (SelfTruckLogic.FoodQuantity(data.FoodId[item]) < data.FoodQuantity[item])
            {
                isEnough = false;
                break;
            }
        }

        if (!isEnough)
            return DataError.ORDER_NOT_ENOUGH_FOOD;

        for (int item = 0; item < count; item++)
        {
            SelfTruckLogic.RemoveFood(data.FoodId[item], data.FoodQuantity[item]);
        }

        SelfShopLogic.AddToWaitingGold(data.Price);

        GameManager.Instance.Save();
        
        return DataError.NO_ERROR;
    }

    /// <summary>
    /// Counts finished or deleted orders still waiting in their slots.
    /// </summary>
    public static bool IsFullSlot()
    {
        return m_Orders.ListOrder.Count == Default.DEFAULT_ORDER_MAX;
    }

    /// <summary>
    /// Runs the same food check as Finish without consuming anything. The slot must exist, or the
    /// dictionary indexer throws.
    /// </summary>
    public static bool IsOrderEnough(string slotId)
    {
        OrderData data = Order.GetById(Orders.ListOrder[slotId].Id);
        int count = data.FoodId.Count;
        for (int item = 0; item < count; item++)
        {
            string foodId = data.FoodId[item];
            long quantityHas = SelfTruckLogic.FoodQuantity(foodId);
            int quantityNeed = data.FoodQuantity[item];
            if (quantityHas < quantityNeed)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Needs an active special; OrderSpecial must not be null.
    /// </summary>
    public static bool IsSpecialOrderEnough()
    {
        OrderSpecialData data = OrderSpecial.GetById(Orders.OrderSpecial.Id);
        int count = data.FoodId.Count;
        for (int item = 0; item < count; item++)
        {
            string foodId = data.FoodId[item];
            long quantityHas = SelfTruckLogic.FoodQuantity(foodId);
            int quantityNeed = data.FoodQuantity[item];
            if (quantityHas < quantityNeed)
            {
                return false;
            }
        }

        return true;
    }

    public static void Save()
    {
        PlayerPrefs.SetString(KEY_ORDER_DATA, Json.Serialize(m_Orders.ToDict()));
    }
}
