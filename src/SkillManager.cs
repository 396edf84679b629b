/*
 * Owns every skill and tracks which are unlocked, which are still unlocking with a finish time,
 * and which two locked skills are offered on the left and right. It persists all of this as JSON
 * per game mode. The live state sits in Manager, NowSkillList, NowDateTime and
 * leftUnlock/rightUnlock. SetModelData serialises it into the Normal or Endless strings for the
 * current mode, GetModelData does the reverse, and WriteSave/LoadSave move those strings to and
 * from the save system. SaveConfig is the setup call that connects this manager to the save
 * system, and endless runs also keep temporary levels in EndlessSkill.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;

internal class SkillManager : MonoBehaviour, ISaveData
{
    private static SkillManager instance;
    private Dictionary<Type, ISkill> manager;
    private Dictionary<Type, UnlockNode> unlockNodes;
    private Dictionary<Type, DateTime> nowDateTime;
    private List<Type> nowSkillList;
    /// <summary>
    /// Skill level savers by key; GetSkillLevelString writes one entry per key, and
    /// SetSkillLevelString and the endless temp-level methods read the same keys back.
    /// </summary>
    private Dictionary<string, ASkill> keyValuePairs = new Dictionary<string, ASkill>();

    /// <summary>
    /// Per-mode JSON strings; empty means that part has not been filled yet, and WriteSave leaves
    /// empty ones out.
    /// </summary>
    private string NormalLevelString = string.Empty;
    private string EndlessLevelString = string.Empty;
    private string NormalDoneString = string.Empty;
    private string EndlessDoneString = string.Empty;
    private string NormalDoingString = string.Empty;
    private string EndlessDoingString = string.Empty;
    /// <summary>
    /// The Show strings start with SkillHealthPoint on the left and SkillWaveGoldCount on the
    /// right, matching leftUnlock and rightUnlock below.
    /// </summary>
    private string NormalShowString = "{ \"Left\":\"SkillHealthPoint\", \"Right\":\"SkillWaveGoldCount\" }";
    private string EndlessShowString = "{ \"Left\":\"SkillHealthPoint\", \"Right\":\"SkillWaveGoldCount\" }";

    private string endlessSkill = string.Empty;

    private Type leftUnlock = typeof(SkillHealthPoint);
    private Type rightUnlock = typeof(SkillWaveGoldCount);

    public SkillManager()
    {
    }

    internal static SkillManager Instance()
    {
        if (instance == null)
        {
            // On the first call, creates a GameObject carrying this component and keeps it across
            // scene loads.
            GameObject obj = new GameObject("SkillManager");
            instance = obj.AddComponent<SkillManager>();
            DontDestroyOnLoad(obj);
        }
        return instance;
    }

    /// <summary>
    /// The first ASkill added under a key wins; later calls with the same key are ignored.
    /// </summary>
    internal void AddSkill(string type, ASkill aSkill)
    {
        if (!keyValuePairs.ContainsKey(type))
        {
            keyValuePairs.Add(type, aSkill);
        }
    }

    /// <summary>
    /// Each skill must also implement ISaveData, or the cast throws. The manager registers with
    /// SaveDataManager under UnlockSkill and loads that save. GetModelData then applies the current
    /// mode's strings to the live state, and the result is saved again. OnModelChang is assigned,
    /// not added to, so it points only at GetModelData.
    /// </summary>
    public void SaveConfig()
    {
        foreach (ISkill item in Manager.Values)
        {
            ((ISaveData)item).SaveConfig();
        }
        GameData.Instance().OnModelChang = GetModelData;
        SaveDataManager.Instance.AddSave(ISaveType.UnlockSkill, "SkillManager", Instance());
        SaveDataManager.Instance.LoadSave(ISaveType.UnlockSkill);
        GetModelData();
        SaveDataManager.Instance.DoSave(ISaveType.UnlockSkill);
    }

    internal void MaxAllSkill()
    {
        // Each skill is unlocked first, which saves through SetModelData if it was still locked,
        // then given ChangeLevel(1).
        foreach (var item in Manager)
        {
            UnLockSkill(item.Key);
            item.Value.ChangeLevel(1);
        }
    }

    /// <summary>
    /// Unlocks the type if needed, sets its level and stores the state for the current mode. The
    /// type must be a key of Manager, or the indexer throws.
    /// </summary>
    internal void ChangeLevel(Type type, int level)
    {
        UnLockSkill(type);
        Manager[type].ChangeLevel(level);
        SetModelData();
        SaveDataManager.Instance.DoSave(ISaveType.UnlockSkill);
    }

    /// <summary>
    /// Copies the live state into the current mode's strings and saves, in game and on the upgrade
    /// screen alike. Endless mode in game also snapshots the temporary levels into EndlessSkill.
    /// </summary>
    private void SetModelData()
    {
        // 保存当前技能状态
        switch (GameData.Instance().GameModel)
        {
            case GameModel.Normal:
                NormalLevelString = GetSkillLevelString();
                NormalDoingString = GetSkillDoingString();
                NormalDoneString = GetSkillDoneString();
                NormalShowString = GetSkillShowString();
                break;
            case GameModel.Endless:
                EndlessLevelString = GetSkillLevelString();
                EndlessDoingString = GetSkillDoingString();
                EndlessDoneString = GetSkillDoneString();
                EndlessShowString = GetSkillShowString();
                // Outside a game the temporary levels are reset and would overwrite the snapshot.
                if (GameData.inGame)
                {
                    SaveEndLessTempLevel();
                }
                break;
        }
        SaveDataManager.Instance.DoSave(ISaveType.UnlockSkill);
    }

    /// <summary>
    /// Writes only the non-empty strings. LoadSave skips missing and empty keys, so a field saved
    /// while empty keeps its current value on the next load.
    /// </summary>
    public string WriteSave()
    {
        JsonData jd = new JsonData();
        if (NormalDoingString != string.Empty)
        {
            jd["NormalDoingString"] = NormalDoingString;
        }
        if (EndlessDoingString != string.Empty)
        {
            jd["EndlessDoingString"] = EndlessDoingString;
        }

        if (NormalDoneString != string.Empty)
        {
            jd["NormalDoneString"] = NormalDoneString;
        }
        if (EndlessDoneString != string.Empty)
        {
            jd["EndlessDoneString"] = EndlessDoneString;
        }

        if (NormalShowString != string.Empty)
        {
            jd["NormalShowString"] = NormalShowString;
        }
        if (EndlessShowString != string.Empty)
        {
            jd["EndlessShowString"] = EndlessShowString;
        }

        if (NormalLevelString != string.Empty)
        {
            jd["NormalLevelString"] = NormalLevelString;
        }
        if (EndlessLevelString != string.Empty)
        {
            jd["EndlessLevelString"] = EndlessLevelString;
        }

        if (EndlessSkill != string.Empty)
        {
            jd["EndlessSkill"] = EndlessSkill;
        }

        return jd.ToJson();
    }

    private string GetSkillShowString()
    {
        JsonData showJson = new JsonData();
        // A side with no skill offered is stored as an empty string, which SetSkillShowString
        // turns back into null. Type.ToString gives the namespace-qualified name that Type.GetType
        // reads back.
        if (LeftUnlock != null)
        {
            showJson["Left"] = LeftUnlock.ToString();
        }
        else
        {
            showJson["Left"] = string.Empty;
        }
        if (RightUnlock != null)
        {
            showJson["Right"] = RightUnlock.ToString();
        }
        else
        {
            showJson["Right"] = string.Empty;
        }
        return showJson.ToJson();
    }

    private string GetSkillDoneString()
    {
        JsonData jsonData = new JsonData();
        // Reading NowSkillList adds SkillDamage whenever the list is empty, so the done list holds
        // at least that type.
        foreach (Type item in NowSkillList)
        {
            jsonData.Add(item.ToString());
        }
        return jsonData.ToJson();
    }

    private string GetSkillDoingString()
    {
        JsonData jsonData = new JsonData();
        foreach (var item in NowDateTime)
        {
            JsonData entryData = new JsonData();
            entryData["Type"] = item.Key.ToString();
            // The finish time is written and read back in the invariant culture, so a change of
            // device language keeps it readable.
            entryData["Time"] = item.Value.ToString(CultureInfo.InvariantCulture);
            jsonData.Add(entryData);
        }
        return jsonData.ToJson();
    }

    /// <summary>
    /// Builds one JSON property per AddSkill key, holding that skill's own WriteSave output.
    /// </summary>
    internal string GetSkillLevelString()
    {
        JsonData jd = new JsonData();
        foreach (var item in keyValuePairs)
        {
            jd[item.Key] = item.Value.WriteSave();
        }
        return jd.ToJson();
    }

    /// <summary>
    /// The inverse of SetModelData: replaces the live levels, timers, unlocked list and offered
    /// sides with the strings stored for the current mode, then saves. SaveConfig also assigns it
    /// to OnModelChang.
    /// </summary>
    private void GetModelData()
    {
        // 读取历史技能状态
        switch (GameData.Instance().GameModel)
        {
            case GameModel.Normal:
                SetSkillLevelString(NormalLevelString);
                SetSkillDoingString(NormalDoingString);
                SetSkillDoneString(NormalDoneString);
                SetSkillShowString(NormalShowString);
                break;
            case GameModel.Endless:
                SetSkillLevelString(EndlessLevelString);
                SetSkillDoingString(EndlessDoingString);
                SetSkillDoneString(EndlessDoneString);
                SetSkillShowString(EndlessShowString);

                break;
        }
        SaveDataManager.Instance.DoSave(ISaveType.UnlockSkill);
    }

    private void SetSkillDoingString(string DoingString)
    {
        // Timers are rebuilt from scratch. A type name that Type.GetType cannot resolve yields
        // null, and Dictionary.Add rejects a null key with an exception.
        NowDateTime.Clear();
        if (DoingString != string.Empty)
        {
            JsonData jd = JsonMapper.ToObject(DoingString);
            foreach (JsonData item in jd)
            {
                Type type = Type.GetType(item["Type"].ToString());
                DateTime dateTime = DateTime.Parse(item["Time"].ToString(), CultureInfo.InvariantCulture);
                NowDateTime.Add(type, dateTime);
            }
        }
    }

    private void SetSkillDoneString(string DoneString)
    {
        // After Clear, the NowSkillList getter re-adds SkillDamage on its next read, so
        // SkillDamage is always unlocked; a type already listed is not added twice.
        NowSkillList.Clear();
        if (DoneString != string.Empty)
        {
            JsonData jd = JsonMapper.ToObject(DoneString);
            foreach (var item in jd)
            {
                Type type = Type.GetType(item.ToString());
                if (!NowSkillList.Contains(type))
                {
                    NowSkillList.Add(type);
                }
            }
        }
    }

    private void SetSkillShowString(string ShowString)
    {
        // An empty string leaves both sides as they are. A key that fails JsonDataContainsKey
        // leaves its side unchanged, while a key with an empty value clears that side to null.
        if (ShowString != string.Empty)
        {

            JsonData jd = JsonMapper.ToObject(ShowString);
            if (SaveDataManager.JsonDataContainsKey(jd, "Left"))
            {
                if (jd["Left"].ToString() == string.Empty)
                {
                    leftUnlock = null;
                }
                else
                {
                    leftUnlock = Type.GetType(jd["Left"].ToString());
                }
            }

            if (SaveDataManager.JsonDataContainsKey(jd, "Right"))
            {
                if (jd["Right"].ToString() == string.Empty)
                {
                    rightUnlock = null;
                }
                else
                {
                    rightUnlock = Type.GetType(jd["Right"].ToString());
                }

            }
        }
    }

    /// <summary>
    /// With an empty string, every registered skill gets LoadSave("1"). Otherwise each AddSkill key
    /// must be present in the JSON, and its value goes to that skill's LoadSave.
    /// </summary>
    internal void SetSkillLevelString(string json)
    {
        if (json != string.Empty)
        {
            JsonData jsonText = JsonMapper.ToObject(json);

            //SetLevel
            foreach (var item in keyValuePairs)
            {
                item.Value.LoadSave(jsonText[item.Key].ToString());
            }
        }
        else
        {
            //SetLevel
            foreach (var item in keyValuePairs)
            {
                item.Value.LoadSave("1");
            }
        }
    }

    /// <summary>
    /// Only keys that pass JsonDataContainsKey and hold a non-empty value overwrite the fields. The
    /// live state is not touched here and changes only when GetModelData runs.
    /// </summary>
    public void LoadSave(string Data)
    {
        JsonData jd = JsonMapper.ToObject(Data);

        if (SaveDataManager.JsonDataContainsKey(jd, "EndlessLevelString") && jd["EndlessLevelString"].ToString() != string.Empty)
        {
            EndlessLevelString = jd["EndlessLevelString"].ToString();
        }

        if (SaveDataManager.JsonDataContainsKey(jd, "NormalLevelString") && jd["NormalLevelString"].ToString() != string.Empty)
        {
            NormalLevelString = jd["NormalLevelString"].ToString();
        }

        //DoingString : 存储正在解锁的技能及其完成时间
        if (SaveDataManager.JsonDataContainsKey(jd, "EndlessDoingString") && jd["EndlessDoingString"].ToString() != string.Empty)
        {
            EndlessDoingString = jd["EndlessDoingString"].ToString();
        }

        if (SaveDataManager.JsonDataContainsKey(jd, "NormalDoingString") && jd["NormalDoingString"].ToString() != string.Empty)
        {
            NormalDoingString = jd["NormalDoingString"].ToString();
        }

        if (SaveDataManager.JsonDataContainsKey(jd, "EndlessDoneString") && jd["EndlessDoneString"].ToString() != string.Empty)
        {
            EndlessDoneString = jd["EndlessDoneString"].ToString();
        }

        if (SaveDataManager.JsonDataContainsKey(jd, "NormalDoneString") && jd["NormalDoneString"].ToString() != string.Empty)
        {
            NormalDoneString = jd["NormalDoneString"].ToString();
        }

        if (SaveDataManager.JsonDataContainsKey(jd, "EndlessShowString") && jd["EndlessShowString"].ToString() != string.Empty)
        {
            EndlessShowString = jd["EndlessShowString"].ToString();
        }

        if (SaveDataManager.JsonDataContainsKey(jd, "NormalShowString") && jd["NormalShowString"].ToString() != string.Empty)
        {
            NormalShowString = jd["NormalShowString"].ToString();
        }

        if (SaveDataManager.JsonDataContainsKey(jd, "EndlessSkill") && jd["EndlessSkill"].ToString() != string.Empty)
        {
            EndlessSkill = jd["EndlessSkill"].ToString();
            Debug.LogError(jd.ToJson());
        }
    }

    public void RemoveSave()
    {
    }

    /// <summary>
    /// Temporary endless-mode levels as JSON. SaveEndLessTempLevel writes them while an endless
    /// game runs, and LoadEndlessTempLevel applies them.
    /// </summary>
    public string EndlessSkill
    {
        get
        {
            return endlessSkill;
        }

        set
        {
            endlessSkill = value;
            Debug.LogError(endlessSkill);
        }
    }

    /// <summary>
    /// Does nothing while no snapshot exists. Otherwise every AddSkill key must be in the snapshot
    /// and parse as an integer, so {"X":"3"} sets TempLevel 3 on the skill under X.
    /// </summary>
    internal void LoadEndlessTempLevel()
    {
        if (EndlessSkill != string.Empty)
        {

            JsonData jd = JsonMapper.ToObject(EndlessSkill);
            //SetLevel
            foreach (var item in keyValuePairs)
            {
                item.Value.TempLevel = int.Parse(jd[item.Key].ToString());
            }
        }
    }

    /// <summary>
    /// Mirror of LoadEndlessTempLevel: each key's TempLevel is stored as a string, so a TempLevel
    /// of 3 is written as "3".
    /// </summary>
    private void SaveEndLessTempLevel()
    {
        JsonData jd = new JsonData();
        //SetLevel
        foreach (var item in keyValuePairs)
        {
            jd[item.Key] = item.Value.TempLevel.ToString();
        }
        EndlessSkill = jd.ToJson();
    }



    /// <summary>
    /// Built on first read: one instance per skill table row, created by reflection from the row's
    /// Type and given the row's text and cost data. A type listed in two rows makes Add throw.
    /// </summary>
    public Dictionary<Type, ISkill> Manager
    {
        get
        {
            if (manager == null)
            {
                manager = new Dictionary<Type, ISkill>();
                int[] ids = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.Skill);
                foreach (var id in ids)
                {
                    ISkill skill = null;

                    SkillTable st = (SkillTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Skill, id);

                    Type type = st.Type;
                    // CreateInstance needs a public parameterless constructor. It returns null
                    // when the name is not found in that assembly, and the SetData call after it
                    // then throws.
                    skill = (ISkill)type.Assembly.CreateInstance(type.ToString());
                    skill.SetData(st.Name, st.Description);
                    skill.SetData(st.BaseValue, st.MaxLevel, st.IsCanMaxEndlessMode, st.BaseCrystalCost, st.BaseCoinCost);

                    manager.Add(type, skill);

                }
            }
            return manager;
        }
    }

    internal Dictionary<Type, UnlockNode> UnlockNodes
    {
        get
        {
            if (unlockNodes == null)
            {
                unlockNodes = new Dictionary<Type, UnlockNode>();
                int[] ids = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.Unlock);
                foreach (var id in ids)
                {
                    UnlockTable st = (UnlockTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Unlock, id);

                    Type type = st.Type;
                    // Crystal cost and unlock time are scaled by global rates, and the cost is
                    // rounded to an int; a table cost of 120 with a rate of 0.75 gives 90
                    // crystals.
                    int UnlockCrystals = Mathf.RoundToInt(st.UnlockCrystals * BelroVexParameter.AllSkillUnlockCostRate);
                    float UnlockTime = st.UnlockTime * BelroVexParameter.AllSkillUnlockTimeRate;
                    float AddSpeedTime = st.AddSpeedTime;

                    UnlockNode unlockNode = new UnlockNode(type, UnlockCrystals, UnlockTime, AddSpeedTime);
                    unlockNodes.Add(type, unlockNode);
                }
            }
            return unlockNodes;
        }
    }

    public Dictionary<Type, DateTime> NowDateTime
    {
        get
        {
            if (nowDateTime == null)
            {
                nowDateTime = new Dictionary<Type, DateTime>();
            }
            return nowDateTime;
        }
    }

    public List<Type> NowSkillList
    {
        get
        {
            if (nowSkillList == null)
            {
                nowSkillList = new List<Type>();
            }

            // This also runs on the first read after construction, so a fresh manager starts with
            // SkillDamage unlocked.
            if (nowSkillList.Count == 0)
            {
                nowSkillList.Add(typeof(SkillDamage));
            }

            return nowSkillList;
        }
    }

    public Type LeftUnlock
    {
        get
        {
            return leftUnlock;
        }
    }

    public Type RightUnlock
    {
        get
        {
            return rightUnlock;
        }
    }

    /// <summary>
    /// Picks the first unlock-table row, in table id order, whose type is neither unlocked nor
    /// shown on either side. The current left skill is therefore skipped and the slot advances, and
    /// with no such row the left side becomes null. With rows A, B, C, left A, right B and none
    /// unlocked, left becomes C.
    /// </summary>
    public void GetLeftNextUnlockSkill()
    {
        int[] ids = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.Unlock);
        for (int i = 0; i < ids.Length; i++)
        {
            UnlockTable st = (UnlockTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Unlock, ids[i]);
            Type type = st.Type;
            if (!NowSkillList.Contains(type) && RightUnlock != type && LeftUnlock != type)
            {
                leftUnlock = type;
                return;
            }
        }
        leftUnlock = null;
    }

    /// <summary>
    /// The same scan as for the left side, but it fills rightUnlock; excluding both sides keeps a
    /// refill from picking the type shown on the left.
    /// </summary>
    public void GetRightNextUnlockSkill()
    {
        int[] ids = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.Unlock);
        for (int i = 0; i < ids.Length; i++)
        {
            UnlockTable st = (UnlockTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Unlock, ids[i]);
            Type type = st.Type;
            if (!NowSkillList.Contains(type) && LeftUnlock != type && RightUnlock != type)
            {
                rightUnlock = type;
                return;
            }
        }
        rightUnlock = null;
    }

    public UnlockNode GetUnlockNode(Type type)
    {
        return (UnlockNodes[type]);
    }

    internal void AddSpeedUnlock(Type type)
    {
    }

    /// <summary>
    /// Time left until the stored finish time, negative once that time has passed;
    /// TimeSpan.MaxValue when the type has no running unlock.
    /// </summary>
    public TimeSpan GetRemainTime(Type type)
    {
        if (NowDateTime.ContainsKey(type))
        {
            return NowDateTime[type].Subtract(DateTime.Now);
        }
        return TimeSpan.MaxValue;
    }

    /// <summary>
    /// Moves the finish time earlier by a fraction of the full unlock time and drops fractional
    /// seconds; an UnlockTime of 600 and process 0.25 subtract 150 seconds. Types with no running
    /// unlock are ignored.
    /// </summary>
    internal void AddSpeedUnlockSkill(float process, Type type)
    {
        if (NowDateTime.ContainsKey(type))
        {
            Debug.Log(NowDateTime[type].ToString());
            float time = UnlockNodes[type].UnlockTime;
            time *= process;
            Debug.Log(time);
            NowDateTime[type] -= new TimeSpan(0, 0, (int)time);
            Debug.Log(NowDateTime[type].ToString());
            SetModelData();
        }
    }

    /// <summary>
    /// Returns default(T), which is null for reference types, when no skill is registered under T.
    /// </summary>
    public T GetSkill<T>()
    {
        if (Manager.ContainsKey(typeof(T)))
        {
            return (T)Manager[typeof(T)];
        }
        return default(T);
    }

    /// <summary>
    /// Returns false for types outside Manager and for types already unlocked. When a newly
    /// unlocked type is the one offered on a side, that side picks its next skill before the state
    /// is saved.
    /// </summary>
    internal bool UnLockSkill(Type type)
    {
        if (Manager.ContainsKey(type))
        {
            if (NowSkillList.Contains(type))
            {
                return false;
            }
            NowSkillList.Add(type);
            if (LeftUnlock == type)
            {
                GetLeftNextUnlockSkill();
            }
            if (RightUnlock == type)
            {
                GetRightNextUnlockSkill();
            }
            SetModelData();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Calls ResetSkill on every skill; nothing is saved here.
    /// </summary>
    internal void ResetTempSkillLevel()
    {
        foreach (ISkill item in Manager.Values)
        {
            item.ResetSkill();
        }
    }

    /// <summary>
    /// For EventUnlock, a running timer together with isUnlock finishes the unlock at once. With no
    /// timer and enough crystals, it starts a timer ending UnlockTime seconds from now and deducts
    /// the cost, so 50 crystals and a cost of 30 leave 20. The type must be in the unlock table for
    /// the crystal check.
    /// </summary>
    internal bool UpgradeSkill(IEvent aEvent)
    {
        bool ret = false;
        if (aEvent is EventUnlock)
        {
            EventUnlock unlockEvent = (EventUnlock)aEvent;
            Type type = unlockEvent.UnlockType;
            bool isUnlock = unlockEvent.isUnlock;
            if (NowDateTime.ContainsKey(type) && isUnlock)
            {
                NowDateTime.Remove(type);
                ret = UnLockSkill(type);
                SetModelData();
            }
            else if (!NowDateTime.ContainsKey(type) && PlayerInfo.Instance().Crystals >= UnlockNodes[type].UnlockCrystals)
            {
                TimeSpan ts = TimeSpan.FromSeconds(UnlockNodes[type].UnlockTime);
                NowDateTime.Add(type, System.DateTime.Now + ts);
                PlayerInfo.Instance().Crystals -= UnlockNodes[type].UnlockCrystals;
                ret = true;
            }
        }

        if (aEvent is EventTemp)
        {
            EventTemp temp = (EventTemp)aEvent;
            // Only unlocked skills take EventTemp: during a game TempUpgrade is called, otherwise
            // Upgrade.
            if (Manager.ContainsKey(temp.type) && NowSkillList.Contains(temp.type))
            {
                if (GameData.inGame)
                {
                    ret = Manager[temp.type].TempUpgrade();
                }
                else
                {
                    ret = Manager[temp.type].Upgrade();
                }
            }
        }
        // Runs for every event, even one that changed nothing, so each call stores and saves the
        // current mode's state.
        SetModelData();

        return ret;
    }

    /// <summary>
    /// Reports Locked when no timer runs, Unlocking with the seconds left, or UnLockSuccess once
    /// the finish time has passed, and unlocks the skill at that point. The timer entry stays in
    /// NowDateTime, so later calls report UnLockSuccess again while UnLockSkill returns false.
    /// </summary>
    internal UnlockInfo UnlockUpdate(Type type)
    {
        UnlockInfo unlockInfo;
        unlockInfo = new UnlockInfo();
        if (NowDateTime.ContainsKey(type))
        {

            TimeSpan remainTime = (GetRemainTime(type));
            float remainTimeS = (float)remainTime.TotalSeconds;

            unlockInfo.RemainTime = remainTimeS;
            if (remainTimeS <= 0)
            {
                unlockInfo.unlockStateType = UnlockStateType.UnLockSuccess;
                UnLockSkill(type);
            }
            else
            {
                unlockInfo.unlockStateType = UnlockStateType.Unlocking;
            }
        }
        else
        {
            unlockInfo.unlockStateType = UnlockStateType.Locked;
        }
        return unlockInfo;
    }

    internal List<ISkill> GetNextSkill(SkillType skillType)
    {
        List<ISkill> nextSkill = new List<ISkill>();

        foreach (ISkill item in Manager.Values)
        {
            if (item.SkillClassify == skillType)
            {
                nextSkill.Add(item);
            }
        }

        return nextSkill;
    }

    /// <summary>
    /// true picks the left side and false the right; returns null when that side offers no skill. A
    /// type missing from the unlock table makes the GetUnlockNode lookup throw.
    /// </summary>
    internal UnlockNode GetNowLeftUnlockNode(bool leftOrRight)
    {
        UnlockNode nowNode = null;
        Type type = null;
        if (leftOrRight)
        {
            type = LeftUnlock;
        }
        else
        {
            type = RightUnlock;
        }
        if (type != null)
        {
            nowNode = GetUnlockNode(type);
        }

        return nowNode;
    }
}

/// <summary>
/// Cost and timing for unlocking one skill type, built from an unlock table row with the global
/// rates already applied.
/// </summary>
internal class UnlockNode
{
    internal Type UnlockType;
    internal int UnlockCrystals;
    internal float UnlockTime;
    internal float AddSpeedTime;

    public UnlockNode(Type unlockType, int unlockCrystals, float unlockTime, float addSpeedTime)
    {
        UnlockType = unlockType;
        UnlockCrystals = unlockCrystals;
        UnlockTime = unlockTime;
        AddSpeedTime = addSpeedTime;
    }
}
