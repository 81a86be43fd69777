/*
 * Groups the order slots, the optional special order and the two finish counters, and converts
 * them to and from a dictionary for JSON storage. ToDict always writes the special key, using null
 * when there is none, so the indexer in FromDict finds it on reload. Slots with null values are
 * kept as null in both directions.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelfOrders
{
    private const string KEY_ORDER_SPECIAL = "order_special";
    private const string KEY_ORDER_LIST = "order_list";
    private const string KEY_ORDER_TOTAL_CURRENT_FINISH = "total_current_finish";
    private const string KEY_ORDER_TOTAL_SPECIAL_FINISH = "total_special_finish";

	public SelfOrderSpecial OrderSpecial = null;
	public Dictionary<string, SelfOrder> ListOrder = new Dictionary<string, SelfOrder>();
    /// <summary>
    /// Normal finishes since the last special was created; compared with DEFAULT_ORDER_SPECIAL.
    /// </summary>
    public int TotalCurrentFinish = 0;
    /// <summary>
    /// Lifetime count of finished specials; it feeds the special-order achievement.
    /// </summary>
    public long TotalSpecialFinish = 0;

    /// <summary>
    /// Adds entries to the existing ListOrder, so it expects a fresh instance, as the static loader
    /// in SelfOrderLogic provides.
    /// </summary>
    public void FromDict(Dictionary<string, object> dict)
	{
        if (dict[KEY_ORDER_SPECIAL] != null)
        {
            OrderSpecial = new SelfOrderSpecial();
            OrderSpecial.FromDict(dict[KEY_ORDER_SPECIAL] as Dictionary<string, object>);
        }

        Dictionary<string, object> dictList = dict[KEY_ORDER_LIST] as Dictionary<string, object>;
        foreach (var pair in dictList)
        {
            SelfOrder order = null;
            if (pair.Value != null)
            {
                order = new SelfOrder();
                order.FromDict(pair.Value as Dictionary<string, object>);
            }
            ListOrder.Add(pair.Key, order);
        }

        TotalCurrentFinish = SSDataExtention.ToInt(dict[KEY_ORDER_TOTAL_CURRENT_FINISH]);
        TotalSpecialFinish = SSDataExtention.ToLong(dict[KEY_ORDER_TOTAL_SPECIAL_FINISH]);
    }

    public Dictionary<string, object> ToDict()
	{
        Dictionary<string, object> dict = new Dictionary<string, object>();
        if (OrderSpecial != null)
        {
            dict[KEY_ORDER_SPECIAL] = OrderSpecial.ToDict();
        }
        else
        {
            dict[KEY_ORDER_SPECIAL] = null;
        }

        Dictionary<string, object> dictList = new Dictionary<string, object>();
        foreach (var pair in this.ListOrder)
        {
            if (pair.Value != null)
            {
                dictList.Add(pair.Key, pair.Value.ToDict());
            }
            else
            {
                dictList.Add(pair.Key, null);
            }
        }

        dict[KEY_ORDER_LIST] = dictList;
        dict[KEY_ORDER_TOTAL_CURRENT_FINISH] = TotalCurrentFinish;
        dict[KEY_ORDER_TOTAL_SPECIAL_FINISH] = TotalSpecialFinish;

        return dict;
	}
}
