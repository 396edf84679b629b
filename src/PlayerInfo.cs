/*
 * Holds the player's lasting progress and currency in a lazily created singleton that is written
 * to and read from JSON through the ISaveData methods. Most property setters store the field and
 * then ask SaveDataManager to save the PlayerInfo slot, so each change requests a save. Crystals
 * are kept per game mode and chosen through GameData's current mode. Golds stay in memory and are
 * copied into EndlessGold during Endless play. UI code listens on the Action fields for currency
 * changes. LoadSave restores most values through those same setters, so each setter's rules also
 * apply to loaded data.
 */
using System;
using System.Globalization;
using UnityEngine;
using LitJson;

public class PlayerInfo : ISaveData
{
    private static PlayerInfo instance;

    bool removeAd;


    bool hasGetCrystal;

    bool hasGetGold;
    //碎片
    int crystalsNormalModel;

    int crystalsEndlessModel;
    /// <summary>
    /// Raised by the Crystals setter only when the current mode's count actually changes.
    /// </summary>
    internal Action crystalUpdate;
    /// <summary>
    /// Raised by AddCrystal with the amount and a position.
    /// </summary>
    internal Action<int, Vector3> crystalAdd;
    //金币
    int golds;
    /// <summary>
    /// Raised by the Golds setter on a real change, after the Endless copy step.
    /// </summary>
    internal Action cointUpdate;
    /// <summary>
    /// The bool is the isWorld flag passed to AddCoin, which is false by default.
    /// </summary>
    internal Action<int, Vector3, bool> coinAdd;

    /// <summary>
    /// Not written by WriteSave or read by LoadSave, so it lasts only for the session.
    /// </summary>
    internal int MedalRank;

    //天数
    DateTime lastLoginTime;

    /// <summary>
    /// Cache filled by the IsToday getter; nothing else in the class reads it.
    /// </summary>
    bool isToday;

    int dailyCrystalGetCount;
    /// <summary>
    /// 每日次数碎片加成时间
    /// </summary>
    DateTime dailyCrystalGetTime = DateTime.Now;

    int loginTimes;

    int gameTimes;

    bool isCompleteCrystalGuide;

    bool isCompleteCrystalUnlockGuide;

    bool isCompleteGoldGuide;

    //无限模式

    int endlessWaveIndex;

    int endlessGold;

    bool isWinGame;
    /// <summary>
    /// 已解锁碎片加成
    /// </summary>
    bool isUnLockCrystalAddSpeed;
    /// <summary>
    /// 是否解锁怨气
    /// </summary>
    bool isUnLockAnger;
    /// <summary>
    /// 是否解锁伞兵
    /// </summary>
    bool isUnLockParaDrop;
    /// <summary>
    /// 是否解锁血蝙蝠
    /// </summary>
    bool isUnLockReborn;


    int maxWaveIndex;

    /// <summary>
    /// These plain fields request no save when assigned, so they reach storage only with a save
    /// requested elsewhere.
    /// </summary>
    internal bool Rate1, Rate2, Rate3, Rate4;

    internal static PlayerInfo Instance()
    {
        // Creates the shared instance on the first call; every later call returns that same
        // object.
        if (instance == null)
        {
            instance = new PlayerInfo();
        }
        return instance;
    }

    public void SaveConfig()
    {
        // Registers the static instance rather than this under the PlayerInfo type and key, then
        // loads that slot.
        SaveDataManager.Instance.AddSave(ISaveType.PlayerInfo, "PlayerInfo", instance);
        SaveDataManager.Instance.LoadSave(ISaveType.PlayerInfo);
    }

    internal bool RemoveAd
    {
        get
        {
            return removeAd;

        }
        set
        {
            // One-way flag: only a change from false to true is stored and saved. Assigning false,
            // including from a loaded save, leaves a true value in place.
            if (!removeAd && value)
            {
                removeAd = value;
                SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
            }
        }
    }

    public bool HasGetCrystal
    {
        get
        {
            return hasGetCrystal;
        }
        set
        {
            // Same one-way rule as RemoveAd: once true it stays true, and assigning false does
            // nothing.
            if (value)
            {
                if (!hasGetCrystal)
                {
                    hasGetCrystal = value;
                    SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
                }
            }
        }
    }

    public bool HasGetGold
    {
        get
        {
            return hasGetGold;
        }
        set
        {
            if (value)
            {
                if (!hasGetGold)
                {
                    hasGetGold = value;
                    SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
                }
            }
        }
    }

    public int Crystals
    {
        get
        {
            // Reads the count for the mode GameData reports right now, so the same property
            // returns different values in Normal and Endless; any other mode reads 0.
            switch (GameData.Instance().GameModel)
            {
                case GameModel.Normal:
                    return crystalsNormalModel;
                case GameModel.Endless:
                    return crystalsEndlessModel;
                default:
                    return 0;
            }
        }
        set
        {
            // Writes only the current mode's count and raises crystalUpdate only on a real change.
            switch (GameData.Instance().GameModel)
            {
                case GameModel.Normal:
                    if (crystalsNormalModel != value)
                    {
                        crystalsNormalModel = value;
                        if (crystalUpdate != null)
                        {
                            crystalUpdate();
                        }
                    }
                    break;
                case GameModel.Endless:
                    if (crystalsEndlessModel != value)
                    {
                        crystalsEndlessModel = value;
                        if (crystalUpdate != null)
                        {
                            crystalUpdate();
                        }
                    }
                    break;
            }

            // This save request runs on every set, even when the value was unchanged or the mode
            // matched neither case and the value was dropped.
            SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
        }
    }

    internal void AddCrystal(int value, Vector3 position)
    {

        // Only notifies crystalAdd listeners with the count and the position. Crystals itself is
        // unchanged by this call.
        if (crystalAdd != null)
        {
            crystalAdd(value, position);
        }
    }

    public int Golds
    {
        get
        {
            return golds;
        }
        set
        {
            // An equal value is ignored completely, with no copy and no event. WriteSave does not
            // include golds; only its Endless copy in EndlessGold is saved.
            if (golds != value)
            {
                golds = value;
                Debug.LogError(golds);
                // GameData.inGame is checked first, so the mode is read only during play; for
                // example, going from 10 to 25 golds in Endless play sets EndlessGold to 25.
                if (GameData.inGame)
                    if (GameData.Instance().GameModel == GameModel.Endless)
                    {
                        EndlessGold = golds;
                    }
                if (cointUpdate != null)
                {
                    cointUpdate();
                }
            }
        }
    }

    /// <summary>
    /// Like AddCrystal, this only forwards to coinAdd and leaves Golds unchanged.
    /// </summary>
    internal void AddCoin(int value, Vector3 position, bool isWorld = false)
    {
        if (coinAdd != null)
        {
            coinAdd(value, position, isWorld);
        }
    }


    /// <summary>
    /// 最近登录天数
    /// </summary>
    internal DateTime LastLoginTime
    {
        get
        {
            return lastLoginTime;
        }
        set
        {
            // Saves only when the stored time actually differs.
            if (lastLoginTime != value)
            {
                lastLoginTime = value;
                SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
            }
        }

    }

    public bool IsToday
    {
        get
        {
            // Compares only the local date parts, so a last login at 23:50 yesterday gives false
            // even a few minutes later, just past midnight.
            isToday = this.lastLoginTime.Date.Equals(DateTime.Now.Date);
            return isToday;
        }
    }

    /// <summary>
    /// 每日赠送碎片次数
    /// </summary>
    public int DailyCrystalGetCount
    {
        get { return dailyCrystalGetCount; }
        set
        {
            // There is no change check or bound here: every assignment requests a save, even one
            // with the same value.
            dailyCrystalGetCount = value; SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
        }
    }

    public int LoginTimes
    {
        get { return loginTimes; }
        set
        {
            // Like DailyCrystalGetCount, every assignment requests a save.
            loginTimes = value;
            SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
        }
    }

    public int GameTimes
    {
        get { return gameTimes; }
        set
        {
            gameTimes = value;
            SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
        }
    }

    public bool IsCompleteCrystalGuide
    {
        get { return isCompleteCrystalGuide; }
        set
        {
            // The guide and unlock flags work both ways: any real change, true or false, is stored
            // and saved.
            if (isCompleteCrystalGuide != value)
            {
                isCompleteCrystalGuide = value;
                SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
            }
        }
    }

    public bool IsCompleteCrystalUnlockGuide
    {
        get
        {
            return isCompleteCrystalUnlockGuide;
        }

        set
        {
            if (isCompleteCrystalUnlockGuide != value)
            {
                isCompleteCrystalUnlockGuide = value;
                SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
            }
        }
    }

    public bool IsCompleteGoldGuide
    {
        get { return isCompleteGoldGuide; }
        set
        {
            if (isCompleteGoldGuide != value)
            {
                isCompleteGoldGuide = value;
                SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
            }
        }
    }

    public int EndlessWaveIndex
    {
        get { return endlessWaveIndex; }
        set
        {
            endlessWaveIndex = value;
            SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
        }
    }
    internal int MaxWaveIndex
    {
        get
        {
            return maxWaveIndex;
        }
        set
        {
            // Only a higher value is kept, so this holds the best wave reached. With 12 stored,
            // assigning 9 does nothing, while assigning 15 stores 15 and saves.
            if (maxWaveIndex < value)
            {
                maxWaveIndex = value;
                SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
            }
        }
    }

    public int EndlessGold
    {
        get { return endlessGold; }
        set
        {
            // Set by the Golds setter during Endless play; saves on every set.
            endlessGold = value;
            Debug.LogError(endlessGold);
            SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
        }
    }

    public bool IsWinGame
    {
        get
        {
            return isWinGame;
        }

        set
        {
            // False is rejected at once, so a recorded win is never cleared, and the check below
            // admits only the first true.
            if (!value)
            {
                return;
            }
            if (!isWinGame && value)
            {
                isWinGame = value;
                SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
            }
        }
    }
    /// <summary>
    /// 天神碎片加成时间
    /// </summary>
    public DateTime DailyCrystalGetTime
    {
        // Starts at the time the singleton was built, until LoadSave or a caller replaces it;
        // every set requests a save.
        get { return dailyCrystalGetTime; }
        set
        {
            dailyCrystalGetTime = value;
            SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
        }
    }

    internal bool IsUnLockCrystalAddSpeed
    {
        get
        {
            return isUnLockCrystalAddSpeed;
        }
        set
        {
            if (isUnLockCrystalAddSpeed != value)
            {
                isUnLockCrystalAddSpeed = value;
                SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
            }
        }
    }
    /// <summary>
    /// 是否解锁怨气
    /// </summary>
    internal bool IsUnLockAnger
    {
        get
        {
            return isUnLockAnger;
        }
        set
        {
            if (isUnLockAnger != value)
            {
                isUnLockAnger = value;
                SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
            }
        }
    }
    /// <summary>
    /// 是否解锁伞兵
    /// </summary>
    internal bool IsUnLockParaDrop
    {
        get
        {
            return isUnLockParaDrop;
        }
        set
        {
            if (isUnLockParaDrop != value)
            {
                isUnLockParaDrop = value;
                SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
            }
        }
    }
    /// <summary>
    /// 是否解锁血蝙蝠
    /// </summary>
    internal bool IsUnLockReborn
    {
        get
        {
            return isUnLockReborn;
        }
        set
        {
            if (isUnLockReborn != value)
            {
                isUnLockReborn = value;
                SaveDataManager.Instance.DoSave(ISaveType.PlayerInfo);
            }
        }
    }


    public string WriteSave()
    {
        // The crystal counts and DailyCrystalGetCount are stored as JSON numbers and everything
        // else as ToString text such as "True" or "12". LoadSave reads both kinds the same way,
        // through ToString and then Parse.
        JsonData jd = new JsonData();

        jd["crystalsNormalModel"] = crystalsNormalModel;
        jd["crystalsEndlessModel"] = crystalsEndlessModel;


        // Dates are written and parsed in the invariant culture, so a change of device language
        // keeps them readable.
        jd["DailyCrystalGetTime"] = DailyCrystalGetTime.ToString(CultureInfo.InvariantCulture);
        jd["IsWinGame"] = IsWinGame.ToString();

        jd["LoginTimes"] = LoginTimes.ToString();
        jd["DailyCrystalGetCount"] = DailyCrystalGetCount;
        jd["LastLoginTime"] = LastLoginTime.ToString(CultureInfo.InvariantCulture);

        jd["IsCompleteCrystalGuide"] = IsCompleteCrystalGuide.ToString();
        jd["IsCompleteCrystalUnlockGuide"] = IsCompleteCrystalUnlockGuide.ToString();
        jd["IsCompleteGoldGuide"] = IsCompleteGoldGuide.ToString();

        jd["IsUnLockAnger"] = IsUnLockAnger.ToString();

        jd["IsUnLockCrystalAddSpeed"] = IsUnLockCrystalAddSpeed.ToString();

        jd["IsUnLockParaDrop"] = IsUnLockParaDrop.ToString();

        jd["IsUnLockReborn"] = IsUnLockReborn.ToString();

        jd["HasGetCrystal"] = HasGetCrystal.ToString();
        jd["HasGetGold"] = HasGetGold.ToString();
        jd["RemoveAd"] = RemoveAd.ToString();

        jd["MaxWaveIndex"] = MaxWaveIndex.ToString();

        jd["Rate1"] = Rate1.ToString();
        jd["Rate2"] = Rate2.ToString();
        jd["Rate3"] = Rate3.ToString();
        jd["Rate4"] = Rate4.ToString();


        jd["GameTimes"] = gameTimes.ToString();
        jd["EndlessWaveIndex"] = EndlessWaveIndex.ToString();
        jd["EndlessGold"] = EndlessGold.ToString();

        return jd.ToJson();
    }

    public void LoadSave(string Data)
    {
        // Every key is optional, and a missing key keeps the current value. A value that fails to
        // parse throws, so the keys after it are not read.
        JsonData jd = JsonMapper.ToObject(Data);
        if (SaveDataManager.JsonDataContainsKey(jd, "crystalsEndlessModel"))
        {
            // Both per-mode crystal counts are set straight into their fields whatever the current
            // mode is, without raising crystalUpdate or requesting a save.
            crystalsEndlessModel = int.Parse(jd["crystalsEndlessModel"].ToString());
        }

        if (SaveDataManager.JsonDataContainsKey(jd, "crystalsNormalModel"))
        {
            crystalsNormalModel = int.Parse(jd["crystalsNormalModel"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "DailyCrystalGetTime"))
        {
            // Keys restored through properties pass through their setters, so loading can request
            // saves and follows each setter's rules. For example, a saved MaxWaveIndex below the
            // one in memory is ignored.
            DailyCrystalGetTime = DateTime.Parse(jd["DailyCrystalGetTime"].ToString(), CultureInfo.InvariantCulture);
        }

        if (SaveDataManager.JsonDataContainsKey(jd, "IsWinGame"))
        {
            // A saved false cannot clear a win already set in memory.
            IsWinGame = bool.Parse(jd["IsWinGame"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "LoginTimes"))
        {
            LoginTimes = int.Parse(jd["LoginTimes"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "DailyCrystalGetCount"))
        {
            DailyCrystalGetCount = int.Parse(jd["DailyCrystalGetCount"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "LastLoginTime"))
        {
            LastLoginTime = DateTime.Parse(jd["LastLoginTime"].ToString(), CultureInfo.InvariantCulture);
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "IsCompleteCrystalGuide"))
        {
            IsCompleteCrystalGuide = bool.Parse(jd["IsCompleteCrystalGuide"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "IsCompleteCrystalUnlockGuide"))
        {
            IsCompleteCrystalUnlockGuide = bool.Parse(jd["IsCompleteCrystalUnlockGuide"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "IsCompleteGoldGuide"))
        {
            IsCompleteGoldGuide = bool.Parse(jd["IsCompleteGoldGuide"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "HasGetCrystal"))
        {
            HasGetCrystal = bool.Parse(jd["HasGetCrystal"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "HasGetGold"))
        {
            HasGetGold = bool.Parse(jd["HasGetGold"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "RemoveAd"))
        {
            RemoveAd = bool.Parse(jd["RemoveAd"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "IsUnLockAnger"))
        {
            IsUnLockAnger = bool.Parse(jd["IsUnLockAnger"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "IsUnLockCrystalAddSpeed"))
        {
            IsUnLockCrystalAddSpeed = bool.Parse(jd["IsUnLockCrystalAddSpeed"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "IsUnLockParaDrop"))
        {
            IsUnLockParaDrop = bool.Parse(jd["IsUnLockParaDrop"].ToString());
        }

        if (SaveDataManager.JsonDataContainsKey(jd, "IsUnLockReborn"))
        {
            IsUnLockReborn = bool.Parse(jd["IsUnLockReborn"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "MaxWaveIndex"))
        {
            MaxWaveIndex = int.Parse(jd["MaxWaveIndex"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "Rate1"))
        {
            // The rate flags are plain fields and are assigned directly.
            Rate1 = bool.Parse(jd["Rate1"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "Rate2"))
        {
            Rate2 = bool.Parse(jd["Rate2"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "Rate3"))
        {
            Rate3 = bool.Parse(jd["Rate3"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "Rate4"))
        {
            Rate4 = bool.Parse(jd["Rate4"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "GameTimes"))
        {
            // GameTimes, EndlessWaveIndex and EndlessGold are written straight to their fields, so
            // these three request no save and EndlessGold logs nothing.
            gameTimes = int.Parse(jd["GameTimes"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "EndlessWaveIndex"))
        {
            endlessWaveIndex = int.Parse(jd["EndlessWaveIndex"].ToString());
        }
        if (SaveDataManager.JsonDataContainsKey(jd, "EndlessGold"))
        {
            endlessGold = int.Parse(jd["EndlessGold"].ToString());
        }
    }

    public void RemoveSave()
    {

    }

    internal void ResetGameData()
    {
        // Goes through the Golds setter: if golds was nonzero, cointUpdate fires, and during
        // Endless play EndlessGold is also set to 0 and saved.
        Golds = 0;
    }
}
