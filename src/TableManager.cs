/*
 * Loads text tables from Resources once for each TableManager<T,Y> type pair and serves their rows
 * by ID. The config Y lists the tables, gives each table's resource path and parses each line into
 * an ATableBase. The first access to Instance builds the singleton, whose constructor loads every
 * table at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Base row type; subclasses set _ID, which keys the row within its table.
/// </summary>
public abstract class ATableBase
{
    protected int _ID;

    protected ATableBase()
    {
    }
    public int ID { get { return _ID; } }
}

internal class TableManager<T,Y> where Y : ITableManagerConfig<T>,new()
{
    private static TableManager<T, Y> instance;

    private Y managerConfig;

    private TableManager() {
        managerConfig = new Y();
        foreach (T e in managerConfig.GetAllTable())
        {
            tableDict.Add(e, LoadTabel(e));
        }
    }

    private Dictionary<T, Dictionary<int, ATableBase>> tableDict = new Dictionary<T, Dictionary<int, ATableBase>>();

    public int[] GetTableIDs(T table)
    {
        List<int> mList = new List<int>();
        if (tableDict.ContainsKey(table))
        {
            mList.AddRange(tableDict[table].Keys);
        }
        return mList.ToArray();
    }

    public ATableBase GetTableItem(T table,int ID)
    {
        ATableBase result = null;
        if (tableDict.ContainsKey(table)&&tableDict[table].ContainsKey(ID))
        {
            result = tableDict[table][ID];
        }
        return result;
    }

    public Dictionary<int, ATableBase> GetTableInfos(T table)
    {
        if (tableDict.ContainsKey(table))
        {
            // Returns a copy, so callers can change it without touching the cached table; an
            // unknown table gives null.
            return new Dictionary<int, ATableBase>(tableDict[table]);
        }
        return null;
    }

    public static TableManager<T, Y> Instance
    {
        get {
            if (instance == null )
            {
                instance = new TableManager<T, Y>();
            }
            return instance;
        }
    }

    private string GetPath(T table)
    {
        return managerConfig.GetPath(table);
    }

    private Dictionary<int, ATableBase> LoadTabel(T table)
    {
        Dictionary<int, ATableBase> itemDict = new Dictionary<int, ATableBase>();
        // A missing resource gives null here, and reading its text below then throws.
        TextAsset tableData = Resources.Load<TextAsset>(GetPath(table));
        // Splitting on both CR and LF and dropping empty entries handles either line ending and
        // skips blank lines.
        string[] configs = tableData.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        // Lines starting with # are skipped; rows the config returns as null are dropped, and for
        // a repeated ID the first row is kept.
        foreach (string e in configs)
        {
            //注释跳过
            if (e.IndexOf("#") == 0) continue;
            ATableBase item = LoadConfig(table, e);
            if (item != null && !itemDict.ContainsKey(item.ID))
            {
                itemDict.Add(item.ID, item);
            }
        }
        return itemDict;
    }

    private ATableBase LoadConfig(T table, string config)
    {
        return managerConfig.LoadConfig(table, config);
    }

}
