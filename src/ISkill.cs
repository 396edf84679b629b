/// <summary>
/// An upgradable skill: its permanent level is bought with crystals, its in-battle level with gold.
/// </summary>
internal interface ISkill
{
    string Name { get; }

    string Description { get; }

    int Level { get; }

    int TempLevel { get; }

    int MaxLevel { get; }

    SkillType SkillClassify { get; }

    float GetValue(int level);

    int GetLevelCrystals(int level);

    int GetTempLevelGolds(int tempLevel);

    void SetData(string name, string description);

    void SetData(float baseValue, int maxLevel, bool isCanMaxInEndless, int baseCrystalCost, int baseCoinCost);

    bool Upgrade();

    bool TempUpgrade();

    void ResetSkill();

    void ChangeLevel(int level);
}
