/*
 * Groups save participants by save type and stores each group in PlayerPrefs as one JSON string
 * under the type's ToString. AddSave registers an ISaveData under a key. DoSave gathers each
 * participant's data into one object, and LoadSave parses it back and hands each registered key
 * its part. Register a type first: DoSave, and LoadSave when data exists, index the map directly.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;
using UnityEngine;

public class SaveDataManager
{
    private static SaveDataManager instance;

    private SaveDataManager()
    {

    }

    private Dictionary<ISaveType, SaveTypeMgr> SaveDataMap = new Dictionary<ISaveType, SaveTypeMgr>();

    public static SaveDataManager Instance
    {
        get {
            if (instance == null)
            {
                instance = new SaveDataManager();
            }
            return instance;
        }
    }

    public void AddSave(ISaveType type, string key, ISaveData data)
    {
        if (!SaveDataMap.ContainsKey(type))
        {
            SaveDataMap.Add(type, new SaveTypeMgr());
        }
        AddSaveUser(SaveDataMap[type], key, data);
    }

    private void AddSaveUser(SaveTypeMgr stm ,string Key,ISaveData data)
    {
        // A duplicate key keeps the data registered first and ignores the new one.
        if (!stm.SaveDicts.ContainsKey(Key))
        {
            stm.SaveDicts.Add(Key, data);
        }
    }

    public void RemoveSave(ISaveData data)
    {

    }

    public void DoSave(ISaveType type)
    {
        string saveData = SaveDataMap[type].GetSaveData();
        PlayerPrefs.SetString(type.ToString(), saveData);
        PlayerPrefs.Save();
    }

    public void LoadSave(ISaveType type)
    {
        // A missing or empty saved string leaves all participants untouched.
        string saveData = PlayerPrefs.GetString(type.ToString(), string.Empty);
        if (saveData != string.Empty)
        {
            SaveDataMap[type].LoadToUser(saveData);
        }

    }

    public void DeleteSave(ISaveType type)
    {
        
    }

    /// <summary>
    /// Gives false for null data, data that isn't an object, or data that can't be viewed as a
    /// dictionary, instead of throwing.
    /// </summary>
    public static bool JsonDataContainsKey(JsonData data, string key)
    {
        bool isIn = false;
        if (data == null) return isIn;
        if (!data.IsObject) return isIn;
        IDictionary dataDic = data as IDictionary;
        if (dataDic == null) return isIn;
        if (dataDic.Contains(key))
        {
            isIn = true;
        }
        return isIn;
    }
}

/// <summary>
/// Participants of one save type, keyed by name; each key becomes one property of the saved JSON
/// object.
/// </summary>
class SaveTypeMgr
{
    public Dictionary<string,ISaveData> SaveDicts = new Dictionary<string, ISaveData>();

    public string GetSaveData()
    {
        JsonData jsonData = new JsonData();

        foreach (KeyValuePair<string,ISaveData> pair in SaveDicts)
        {
            jsonData[pair.Key] = (JsonData)pair.Value.WriteSave();
        }

        return jsonData.ToJson();
    }

    public void LoadToUser(string LoadData)
    {
        JsonData SaveData = JsonMapper.ToObject(LoadData);

        foreach (KeyValuePair<string, ISaveData> pair in SaveDicts)
        {
            // Keys absent from the saved JSON are skipped, so participants added later keep their
            // current state.
            if (SaveData.Keys.Contains(pair.Key))
            {
                pair.Value.LoadSave((string)SaveData[pair.Key]);
            }
            
        }
    }
}
