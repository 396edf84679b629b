/*
 * Base class for upgradeable skills: it holds the numbers given through SetData, a permanent level
 * and a temporary level, and spends player currency on upgrades. Subclasses supply the value and
 * price curves. Upgrade and TempUpgrade call those curves with the current level to check and
 * deduct PlayerInfo crystals or golds. MaxLevel depends on the game mode read from GameData, and
 * the Level getter caps reads at MaxLevel - 1, so the cap itself is never reported. WriteSave
 * stores that capped level as text, and LoadSave parses it back.
 */
using UnityEngine;

public abstract class ASkill : ISaveData, ISkill
{
    protected string name;          // 名字
    protected string description;   // 描述
    private float baseValue;       // 基础值
    private int maxLevel;           // 最大等级
    private bool isCanMaxEndlessMode;    // 是否可以在无尽模式终结
    private int baseCrystalCost;    // 每次基础升级晶体花费
    private int baseCoinCost;       // 每次基础升级金币花费

    public abstract SkillType SkillClassify { get; }              // 能力分类
    public abstract int GetLevelCrystals(int level);              // 获取升级所需晶体
    public abstract int GetTempLevelGolds(int tempLevel);         // 获取临时升级所需金币
    public abstract float GetValue(int level);                    // 获取值

    public abstract void SaveConfig();              // 保存配置 每个继承他的技能都必须实现此函数

    protected int level = 1;             // 等级
    private int tempLevel = 1;            // 临时等级

    protected ASkill()
    {

    }

    public string Name
    {
        get { return name; }
    }
    public string Description
    {
        get { return description; }
    }

    public float BaseValue
    {
        get { return baseValue; }
    }

    /// <summary>
    /// In endless mode, a skill whose IsCanMaxEndlessMode is false gets int.MaxValue and so has no
    /// cap. Every other case uses the configured maxLevel.
    /// </summary>
    public int MaxLevel
    {
        get
        {
            switch (GameData.Instance().GameModel)
            {
                case GameModel.Normal:
                    return maxLevel;
                case GameModel.Endless:
                    if (!IsCanMaxEndlessMode)
                        return int.MaxValue;
                    return maxLevel;
            }
            return maxLevel;
        }
    }

    public bool IsCanMaxEndlessMode
    {
        get
        {
            return isCanMaxEndlessMode;
        }
    }

    public int BaseCrystalCost
    {
        get { return baseCrystalCost; }
    }

    public int BaseCoinCost
    {
        get { return baseCoinCost; }
    }

    public int Level
    {
        get
        {
            // The setter stores any value, so the field can sit at or above the cap, but reads
            // report MaxLevel - 1. For example, with maxLevel 10 a stored 12 reads as 9, and
            // Upgrade and TempUpgrade only ever see this capped value.
            if (level >= MaxLevel)
            {
                return MaxLevel - 1;
            }
            return level;
        }
        set
        {
            level = value;
        }
    }

    public int TempLevel
    {
        get
        {
            return tempLevel;
        }
        set
        {
            tempLevel = value;
        }
    }

    /// <summary>
    /// 写入存档数据
    /// </summary>
    public string WriteSave()
    {
        // Saves the capped Level rather than the raw field.
        return Level.ToString();
    }

    /// <summary>
    /// 读取来自存档的数据
    /// </summary>
    /// <param name="Data"></param>
    public void LoadSave(string Data)
    {
        Level = int.Parse(Data);
    }

    public void RemoveSave()
    {

    }

    /// <summary>
    /// 设置名字和描述
    /// </summary>
    /// <param name="name"></param>
    /// <param name="description"></param>
    public void SetData(string name, string description)
    {
        this.name = name;
        this.description = description;
    }

    /// <summary>
    /// 设置数据值
    /// </summary>
    public void SetData(float baseValue, int maxLevel, bool isCanMaxInEndless, int baseCrystalCost, int baseCoinCost)
    {
        this.baseValue = baseValue;
        this.maxLevel = maxLevel;
        isCanMaxEndlessMode = isCanMaxInEndless;
        this.baseCoinCost = baseCoinCost;
        this.baseCrystalCost = baseCrystalCost;
    }

    /// <summary>
    /// 临时升级
    /// </summary>
    /// <returns>是否成功</returns>
    public bool TempUpgrade()
    {
        // The permanent and temporary levels together must stay below MaxLevel, and the price
        // depends on the current TempLevel. With MaxLevel 10 and Level 5, TempLevel 4 may rise to
        // 5, after which 5 + 5 is no longer below 10 and further calls return false.
        if (TempLevel + Level < MaxLevel && PlayerInfo.Instance().Golds >= GetTempLevelGolds(TempLevel))
        {
            PlayerInfo.Instance().Golds -= GetTempLevelGolds(TempLevel);
            TempLevel++;
            return true;
        }
        return false;

    }

    /// <summary>
    /// 升级
    /// </summary>
    /// <returns>是否成功</returns>
    public bool Upgrade()
    {
        // The price is read before the increment, so the player pays GetLevelCrystals of the
        // current level. Level reads at most MaxLevel - 1, so that is the last level bought.
        if (Level + 1 < MaxLevel && PlayerInfo.Instance().Crystals >= GetLevelCrystals(Level))
        {
            PlayerInfo.Instance().Crystals -= GetLevelCrystals(Level);
            Level++;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 重置技能数值
    /// </summary>
    public void ResetSkill()
    {
        // Only the temporary level goes back to 1; the permanent level stays.
        tempLevel = 1;
    }

    /// <summary>
    /// 改变等级 该函数只能在技能商店那边调用
    /// </summary>
    /// <param name="level"></param>
    public void ChangeLevel(int level)
    {
        // The clamp allows values up to MaxLevel, but the getter still reports at most MaxLevel -
        // 1. A negative input is stored as 0.
        Level = Mathf.Clamp(level, 0, MaxLevel);
    }
}
