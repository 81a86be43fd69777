/*
 * Holds the production save state: the proc purchase level, the neko level, food stock by id and
 * procs by key. FromDict and ToDict convert it to and from the nested dictionary form that
 * SelfProcLogic stores as JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class SelfProcs
{
    private const string KEY_LEVEL = "level";
    private const string KEY_NEKO_LEVEL = "neko_level";
    private const string KEY_LIST_FOOD = "list_food";
    private const string KEY_LIST_PROC = "list_proc";

    public int ProcLevel = Default.DEFAULT_PROC_LEVEL;
    public int NekoLevel = Default.DEFAULT_NEKO_PROC_LEVEL;
    public Dictionary<string, int> ListFood = new Dictionary<string, int>();
    public Dictionary<string, SelfProc> ListProc = new Dictionary<string, SelfProc>(); 

    public SelfProcs()
    {
         
    }

    /// <summary>
    /// All four keys must be present. Procs are added to the existing ListProc, so it should be
    /// empty on entry, since a key already present makes Add throw.
    /// </summary>
    public void FromDict(Dictionary<String, System.Object> dict)
    {
        ProcLevel = SSDataExtention.ToInt(dict[KEY_LEVEL]);
        NekoLevel = SSDataExtention.ToInt(dict[KEY_NEKO_LEVEL]);
        ListFood = ((Dictionary<String, System.Object>)dict[KEY_LIST_FOOD]).ToDictInt();
        var dictProc = (Dictionary<String, System.Object>)dict[KEY_LIST_PROC];
        foreach (var item in dictProc)
        {
            var proc = new SelfProc();
            proc.FromDict((Dictionary<String, System.Object>)item.Value);
            ListProc.Add(item.Key, proc);
        }
    }
    public Dictionary<String, System.Object> ToDict()
    {
        Dictionary<String, System.Object> dict = new Dictionary<string, object>();
        dict[KEY_LEVEL] = ProcLevel;
        dict[KEY_NEKO_LEVEL] = NekoLevel;
        // ListFood goes in as the live dictionary, while each proc is converted through its own
        // ToDict.
        dict[KEY_LIST_FOOD] = ListFood;
        var dictProc = new Dictionary<String, System.Object>();
        foreach (var item in ListProc)
        {
            dictProc.Add(item.Key, item.Value.ToDict());
        }
        dict[KEY_LIST_PROC] = dictProc;

        return dict;
    }
}
