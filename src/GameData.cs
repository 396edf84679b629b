/*
 * Keeps one shared copy of the run's state: level, day, wave index, game mode and time scale.
 * ResetData reads the current level's waves from the level table and picks the starting wave index
 * by mode, so SetLevel and GameModel must be set before it is called. GetNextWave then hands out
 * one wave per call. In Normal mode it copies table waves in order, and in Endless mode it builds
 * each wave from LevelUtil's monster counts. DeltaTime scales Unity's frame time by GameTimeScale,
 * which AddSpeed switches, and setting GameModel to a new value raises OnModelChang.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数据管理类
/// </summary>
public class GameData
{
    internal static bool inGame = false;
    private static GameData instance;

    /// <summary>
    /// 玩家信息
    /// </summary>
    internal ActorObject Player;

    private int nowLevel;//当前关卡

    private int nowDay; //当前天数
    internal int nowWaveIndex;//当前波次下标
    internal float nowSlot;//当前插槽时间
    /// <summary>
    /// 加速帧数
    /// </summary>
    private bool addSpeed;

    private float deltaTime;

    private List<LevelTable.Wave> waves;
    internal System.Action OnModelChang;

    private GameData() { }

    /// <summary>
    /// Created on the first call; every later call returns the same instance.
    /// </summary>
    public static GameData Instance()
    {
        if (instance == null)
        {
            instance = new GameData();
        }

        return instance;
    }

    public bool AddSpeed
    {
        get { return addSpeed; }
        // Setting true sets GameTimeScale to GameDefine.GameDefaultAddSpeedMultiple, and setting
        // false sets it back to 1.
        set
        {
            addSpeed = value;
            if (addSpeed)
            {
                GameTimeScale = GameDefine.GameDefaultAddSpeedMultiple;
            }
            else
            {
                GameTimeScale = 1f;
            }
        }
    }
    public float DeltaTime
    {
        // Recomputed from the current Time.deltaTime on every read, so a speed change takes effect
        // on the next read.
        get
        {
            deltaTime = Time.deltaTime * GameTimeScale;
            return deltaTime;
        }
    }
    private static float gameTimeScale = 1f;
    internal static float GameTimeScale
    {
        get { return gameTimeScale; }
        // Time.timeScale is read once here and multiplied in. With Time.timeScale 0.5, setting 2
        // stores 1, and later changes to Time.timeScale are not picked up until the next set.
        set { gameTimeScale = value * Time.timeScale; }
    }

    private GameModel gameModel;
    internal GameModel GameModel
    {
        get { return gameModel; }
        set
        {
            // Assigning the mode that is already set does not raise OnModelChang.
            if (gameModel != value)
            {
                gameModel = value;
                if (OnModelChang != null)
                {
                    OnModelChang();
                }
            }
        }
    }
    internal List<LevelTable.Wave> Waves
    {
        get
        {
            return waves;
        }
    }

    internal int NowDay
    {
        get
        {
            return nowDay;
        }
    }

    internal int NowLevel
    {
        get
        {
            return nowLevel;
        }
    }

    /// <summary>
    /// 获取下一波怪物数据
    /// </summary>
    /// <returns></returns>
    internal LevelTable.Wave GetNextWave()
    {
        LevelTable.Wave wave = null;

        switch (GameModel)
        {
            case GameModel.Normal:
                // After the call nowWaveIndex counts the waves handed out, and the returned wave
                // is the entry just before it. Null is returned once nowWaveIndex reaches
                // Waves.Count, which GamePlay takes as the end of the level.
                if (nowWaveIndex < Waves.Count)
                {
                    nowWaveIndex++;
                    wave = new LevelTable.Wave(Waves[nowWaveIndex - 1]);
                    if (wave.DayIndex != nowDay)
                    {
                        nowDay = wave.DayIndex;
                    }
                }
                break;
            // Saves the index before the increment into PlayerInfo, so with nowWaveIndex 4 it
            // saves 4 and then builds wave 5. ResetData resumes from that saved value.
            case GameModel.Endless:
                {
                    PlayerInfo.Instance().EndlessWaveIndex = nowWaveIndex;
                    nowWaveIndex++;
                    wave = GetWaves(nowWaveIndex);
                    // nowDay follows the wave's DayIndex. GamePlay compares NowDay before and
                    // after this call to detect a new day.
                    if (wave.DayIndex != nowDay)
                    {
                        nowDay = wave.DayIndex;
                    }
                }
                break;
            // Any mode other than Normal and Endless gets null.
            default:
                break;
        }

        return wave;
    }

    /// <summary>
    /// Builds an endless wave for waveIndex. The monster counts are first flattened into one id per
    /// monster, so {7:2, 9:1} gives [7, 7, 9].
    /// </summary>
    private LevelTable.Wave GetWaves(int waveIndex)
    {
        int[] ids = LevelUtil.Instance().GetAllMonsterSigned();
        Dictionary<int, int> nowWaveMonsteCount = LevelUtil.Instance().GetNowWaveMonsteCount(ids, waveIndex);
        List<int> AllWaveEnemysSigned = new List<int>();
        foreach (var item in nowWaveMonsteCount)
        {
            for (int i = 0; i < item.Value; i++)
            {
                AllWaveEnemysSigned.Add(item.Key);
            }
        }


        // Waves 1 to 20 give 1, waves 21 to 40 give 2, and wave 0 gives 0.
        int hurtBan = Mathf.CeilToInt(waveIndex / 20f);//伤害加成
        // Index mod 20 from 10 to 19 is night and 0 to 9 is day, so wave 15 is night and waves 20
        // and 25 are day.
        DayType dayType = waveIndex % 20 >= 10 ? DayType.Night : DayType.Day;//游戏周期
        float nextSlotTime = 20;
        Dictionary<float, List<int>> Slots = new Dictionary<float, List<int>>();

        int slotMaxCount = AllWaveEnemysSigned.Count / 12;//因为波次间隔20秒,加载3秒

        //分组，随机分配怪物
        List<List<int>> waveSlots = SplitListRandomElement(AllWaveEnemysSigned);

        // A separate outer list, so removing groups from it leaves waveSlots intact.
        List<List<int>> waveSlotsDup = new List<List<int>>(waveSlots);

        // The inner loop empties waveSlotsDup, so the body runs once when there are groups and not
        // at all for a wave with no monsters.
        while (waveSlotsDup.Count > 0)
        {
            for (int i = 0; i < waveSlots.Count; i++)
            {
                // For group i the key is i / 12 (integer division) + 5 + i × 0.01. Group 0 is at
                // 5.0, group 1 at 5.01 and group 12 at 6.12. Keys grow with i, so Add never meets
                // a duplicate key.
                Slots.Add((waveSlots.Count - waveSlotsDup.Count) / 12 + 5 + i * 0.01f, waveSlotsDup[0]);
                waveSlotsDup.RemoveAt(0);
            }
        }

        return new LevelTable.Wave(hurtBan, dayType, waveIndex, nextSlotTime, Slots);
    }

    /// <summary>
    /// 将数组随机插入列表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="list"></param>
    private List<List<T>> SplitListRandomElement<T>(List<T> list)
    {
        // Groups elements in list order without shuffling. Under 13 elements, each one becomes its
        // own group, so 5 ids give 5 single-element groups. Otherwise 12 groups are dealt round
        // robin for at most 12 rounds, which takes up to 144 elements. For example, 30 ids give
        // groups 0 to 5 three ids each and groups 6 to 11 two.
        List<List<T>> lists = new List<List<T>>();
        List<T> allData = new List<T>(list);
        if (list.Count < 13)
        {
            for (int i = 0; i < list.Count; i++)
            {
                lists.Add(new List<T>() { list[i] });
                allData.Remove(list[i]);
            }
        }
        else
        {
            for (int i = 0; i < 12; i++)
            {
                lists.Add(new List<T>());
            }
            for (int i = 0; i < 12; i++)
            {
                for (int j = 0; j < lists.Count; j++)
                {
                    if (allData.Count > 0)
                    {
                        lists[j].Add(allData[0]);
                        allData.RemoveAt(0);
                    }
                }
            }
        }
        // Only the 12-group branch can leave elements over. The rest go through the same split and
        // are appended, so 200 ids give 12 groups of 12, then 12 more from the remaining 56 (8
        // groups of 5 and 4 of 4).
        if (allData.Count > 0)
        {
            lists.AddRange(SplitListRandomElement(allData));
        }
        return lists;
    }

    internal void SetLevel(int level)
    {
        nowLevel = level;
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void ResetData()
    {
        // The level comes from NowLevel, so SetLevel has to be called first.
        LevelTable levelTable = (LevelTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Level, NowLevel);
        // Copies the list so that the table's own wave list is not changed here; GetNextWave also
        // copies each wave it returns.
        waves = new List<LevelTable.Wave>(levelTable.GetLevel().waves);
        Debug.Log("-------------------------------" + levelTable.GetLevel().waves.Count);
        nowDay = 0;
        switch (GameModel)
        {
            case GameModel.Normal:
                nowWaveIndex = 0;
                break;
            // Endless mode resumes from the wave index GetNextWave last saved. It also reloads the
            // endless temporary skill levels and restores the gold saved for endless mode.
            case GameModel.Endless:
                nowWaveIndex = PlayerInfo.Instance().EndlessWaveIndex;
                SkillManager.Instance().LoadEndlessTempLevel();
                PlayerInfo.Instance().Golds = PlayerInfo.Instance().EndlessGold;

                break;
            default:
                break;
        }
    }
}
