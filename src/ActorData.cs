/*
 * Holds per-character numbers that are derived from the bound avatar's weapons and attributes and
 * from the active skills. ActorData itself only keeps a back-reference to the avatar, which
 * ActorObject.BindingData sets. The subclasses read that avatar, the bullet and firearm tables and
 * SkillManager on every property read, so values follow level-ups without being pushed.
 * BeastActorData gives box or bomb damage for enemies. PlayerActorData, reached through a lazily
 * created shared instance, gives the player's damage, chances, ranges and rewards. Most
 * skill-based properties return a default when the skill is not in SkillManager's NowSkillList.
 */
using System;

using UnityEngine;

public abstract class ActorData
{
    /// <summary>
    /// Null until SetAvatar is called; every subclass getter that goes through GetAvatar needs it
    /// set first.
    /// </summary>
    AAvatar avatar;
    /// <summary>
    /// 设置化身，就是绑定这个数据箱与该化身
    /// </summary>
    /// <param name="aAvatar"></param>
    internal void SetAvatar(AAvatar aAvatar)
    {
        avatar = aAvatar;

    }
    /// <summary>
    /// 返回化身，该数据箱装着的化身
    /// </summary>
    /// <returns></returns>
    internal AAvatar GetAvatar()
    {
        return avatar;
    }
}
public class BeastActorData:ActorData
{
    /// <summary>
    /// 暴击率
    /// </summary>
    public int BoxAttackCritical
    {
        // The getter returns 0 whatever the avatar holds.
        get 
        { 
            return 0;
        }
    }
    /// <summary>
    /// 攻击力
    /// </summary>
    int attackDamage = 0;
    /// <summary>
    /// Scans the avatar's weapons in dictionary order and returns for the first one whose bullet
    /// template is a Box or a Bomb. The result is the table's ATKPoint plus the avatar's ATK,
    /// rounded, so ATKPoint 8 and ATK 3 give 11. With no such weapon the result is 0.
    /// </summary>
    internal int BoxAttackDamage
    { 
        get 
        {
            foreach (var item in GetAvatar().GetMainWeapon())
            {
                // The same NeedBulletId selects both the template, for the type test, and the
                // bullet table row, for the numbers.
                AMonoEntity aMono = BulletManager.Instance().Templates[item.Value.NeedBulletId];
                if (aMono is Box)
                {
                    BulletTable bulletTable = (BulletTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Bullet, item.Value.NeedBulletId);
                    attackDamage = Mathf.RoundToInt(bulletTable.ATKPoint +GetAvatar().GetAttributes().ATK);
                    return attackDamage;
                }
                else if (aMono is Bomb)
                {
                    BulletTable bulletTable = (BulletTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Bullet, item.Value.NeedBulletId);
                    attackDamage = Mathf.RoundToInt(bulletTable.ATKPoint +GetAvatar().GetAttributes().ATK);
                    return attackDamage;
                }

            }
            return 0;
        } 
    }
}
public class PlayerActorData:ActorData
{
    /// <summary>
    /// Created on the first call to Instance and shared afterwards; it has no avatar until
    /// SetAvatar is called on it.
    /// </summary>
    static PlayerActorData instance;
    int bulletAttackDamage;
    int explosiveBulletPreposition = 0;
    float explosiveBulletRange;
    int bulletCriticalChance;
    float bulletAttackRadius;
    int maxHealthPoint;
    int multipleShotChance;
    int mineMaxCount;
    int healthRegeneration;
    int frozenChance;
    int drainLifePercentage;
    int wavesGoldCount;
    int crystalsCount;
    int upgradeDisCount;
    int bossCrystals;
    float goldMultiple;
    int minetAttackDamage;
    public static PlayerActorData Instance()
    {
        if (instance == null)
        {
            instance = new PlayerActorData();
        }
        return instance;
    }
    /// <summary>
    /// 必须使用时动态获得，因为可能会升级
    /// </summary>
    public int BulletAttackDamage
    { 
        get 
        { 
            // Every weapon whose bullet template is a Bullet is processed, and the last one wins.
            // With none, the value from the previous read (0 at first) is returned. The sum is ATK
            // plus the table's ATKPoint plus the SkillDamage value at Level plus TempLevel cast to
            // int: ATK 5, ATKPoint 10 and a skill value of 7.6 give 5 + 10 + 7 = 22.
            foreach (var item in GetAvatar().GetMainWeapon())
            {
                AMonoEntity aMono= BulletManager.Instance().Templates[item.Value.NeedBulletId];
                if (aMono is Bullet)
                {
                    BulletTable bulletTable = (BulletTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Bullet, item.Value.NeedBulletId);
                    SkillDamage skillDamage = SkillManager.Instance().GetSkill<SkillDamage>();
                    bulletAttackDamage = Mathf.RoundToInt(GetAvatar().GetAttributes().ATK + bulletTable.ATKPoint + (int)skillDamage.GetValue(skillDamage.Level + skillDamage.TempLevel));
                }
            }
            return bulletAttackDamage;
        } 
    }
    /// <summary>
    /// 必须使用时动态获得，因为可能会升级
    /// </summary>
    public int BulletCriticalChance
    {
        get
        {
            // For the first Bullet weapon, a missing SkillCriticalChance returns 0 at once. With
            // the skill active, the chance is the attribute critical plus the table's CriticalRate
            // plus the truncated skill value. Without any Bullet weapon, the last stored value
            // comes back.
            foreach (var item in GetAvatar().GetMainWeapon())
            {
                AMonoEntity aMono = BulletManager.Instance().Templates[item.Value.NeedBulletId];
                if (aMono is Bullet)
                {
                    if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillCriticalChance)))
                    {
                        BulletTable bulletTable = (BulletTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Bullet, item.Value.NeedBulletId);
                        SkillCriticalChance skillCriticalChance = SkillManager.Instance().GetSkill<SkillCriticalChance>();
                        bulletCriticalChance = Mathf.RoundToInt( GetAvatar().GetAttributes().critical + bulletTable.CriticalRate + (int)skillCriticalChance.GetValue(skillCriticalChance.Level + skillCriticalChance.TempLevel));
                    }
                    else
                    {
                        return 0;
                    }

                }
            }
            return bulletCriticalChance;
        }
    }

    internal int MinetAttackDamage 
    {
        get 
        { 
            // For the first Mine weapon this is ATK plus three times BulletAttackDamage, so ATK 5
            // with BulletAttackDamage 22 gives 71. The result is stored in minetAttackDamage, which
            // is returned as it stands without a Mine weapon.
            foreach (var item in GetAvatar().GetMainWeapon())
            {
                AMonoEntity aMono = BulletManager.Instance().Templates[item.Value.NeedBulletId];
                 if (aMono is Mine)
                {
                    BulletTable bulletTable = (BulletTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Bullet, item.Value.NeedBulletId);
                    minetAttackDamage = Mathf.RoundToInt(GetAvatar().GetAttributes().ATK + BulletAttackDamage*3);
                    return minetAttackDamage;
                }
            }
            return minetAttackDamage; 
        } 
    }

    public int MineMaxCount 
    { 
        get 
        {
            // PlayerActor compares this with the number of mines already placed, so without
            // SkillMineCount it is 0 and no mine is thrown.
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillMineCount)))
            {
                SkillMineCount skillMineCount = SkillManager.Instance().GetSkill<SkillMineCount>();
                mineMaxCount = (int)skillMineCount.GetValue(skillMineCount.Level + skillMineCount.TempLevel);
                return mineMaxCount;
            }
            else
            {
                return 0;
            }
        } 
    }
    internal int ExplosiveBulletPreposition
    {
        get 
        {
            return explosiveBulletPreposition;
        }
        set 
        {
            // The setter writes only when the value differs and has no other effect.
            if (explosiveBulletPreposition != value)
            {
                explosiveBulletPreposition = value;
            }
        }
    }
    /// <summary>
    /// 爆炸子弹的爆炸范围，必须使用时动态获得，因为可能会升级
    /// </summary>
    public float ExplosiveBulletRange
    { 
        get 
        {
            // Without SkillExplosiveBullets the range is 0; with it, the skill's float value is
            // used untruncated.
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillExplosiveBullets)))
            {
                SkillExplosiveBullets skillExplosiveBullets = SkillManager.Instance().GetSkill<SkillExplosiveBullets>();
                explosiveBulletRange = skillExplosiveBullets.GetValue(skillExplosiveBullets.Level + skillExplosiveBullets.TempLevel);
                return explosiveBulletRange;
            }
            else
            {
                return 0;
            }
        }        
    }  
    /// <summary>
    /// 枪支射程+附加服装技能
    /// </summary>
    public float BulletAttackRadius
    { 
        get 
        {
            // Reads the weapons of GameData's player avatar rather than those of GetAvatar. For
            // the first Bullet weapon it returns the firearm table's BulletRange, plus the
            // SkillFiringRadiu value when that skill is active: range 12 with a skill value of 3
            // gives 15. No Bullet weapon gives 0.
            foreach (var item in GameData.Instance().Player.GetContainer().GetMainWeapon())
            {
                AMonoEntity aMono = BulletManager.Instance().Templates[item.Value.NeedBulletId];
                if (aMono is Bullet)
                {
                    FirearmTable firearmTable = (FirearmTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Firearm, item.Value.FirearmId);
                    if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillFiringRadiu)))
                    {
                        SkillFiringRadiu skillFiringRadiu = SkillManager.Instance().GetSkill<SkillFiringRadiu>();
                        bulletAttackRadius = firearmTable.BulletRange + skillFiringRadiu.GetValue(skillFiringRadiu.Level + skillFiringRadiu.TempLevel);
                        return bulletAttackRadius; 
                    }
                    else
                    {
                        return firearmTable.BulletRange;
                    }

                }
            }
            return 0;
        } 
    }
    /// <summary>
    /// 玩家多重射击概率
    /// </summary>
    public int MultipleShotChance
    { 
        get 
        {
            // Without its skill, this and the similar chance and reward properties below return 0.
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillMultiShotChance)))
            {
                SkillMultiShotChance skillMultiShotChance = SkillManager.Instance().GetSkill<SkillMultiShotChance>();
                multipleShotChance = (int)skillMultiShotChance.GetValue(skillMultiShotChance.Level + skillMultiShotChance.TempLevel);
                return multipleShotChance;
            }
            else
            {
                return 0;
            }
        } 
    }
    /// <summary>
    /// 玩家血量上限
    /// </summary>
    public int MaxHealthPoint
    {
        get
        {
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillHealthPoint)))
            {
                SkillHealthPoint shealthPoint = SkillManager.Instance().GetSkill<SkillHealthPoint>();
                maxHealthPoint = (int)shealthPoint.GetValue(shealthPoint.Level + shealthPoint.TempLevel);
                return maxHealthPoint;
            }
            else
            {
                // Without SkillHealthPoint the getter returns the fixed sum 4.
                return 1 + 1 + 2;
            }
        }
    }
    /// <summary>
    /// 玩家自愈速度
    /// </summary>
    public int HealthRegeneration
    {
        get 
        {
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillHealthRegen)))
            {
                SkillHealthRegen skillHealthRegen = SkillManager.Instance().GetSkill<SkillHealthRegen>();
                // The (int) cast truncates before Mathf.RoundToInt, so a skill value of 2.7 yields
                // 2, not 3. The same holds for the properties below that use this form.
                healthRegeneration = Mathf.RoundToInt((int)skillHealthRegen.GetValue(skillHealthRegen.Level + skillHealthRegen.TempLevel));
                return healthRegeneration;
            }
            else
            {
                return 0;
            }
        } 
    }
    /// <summary>
    /// 玩家冰冻概率
    /// </summary>
    public int FrozenChance
    { 
        get 
        {
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillFrozenChance)))
            {
                SkillFrozenChance skillFrozenChance = SkillManager.Instance().GetSkill<SkillFrozenChance>();
                frozenChance = Mathf.RoundToInt((int)skillFrozenChance.GetValue(skillFrozenChance.Level + skillFrozenChance.TempLevel));
                return frozenChance;
            }
            else
            {
                return 0;
            }
        } 
    }
    /// <summary>
    /// 玩家吸血机率
    /// </summary>
    public int DrainLifePercentage
    {
        get 
        { 
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillDrainLife)))
            {
                SkillDrainLife skillDrainLife=SkillManager.Instance().GetSkill<SkillDrainLife>();
                drainLifePercentage = Mathf.RoundToInt((int)skillDrainLife.GetValue(skillDrainLife.Level + skillDrainLife.TempLevel));
                return drainLifePercentage;
            }
            else
            {
                return 0;
            }
        } 
    }
    /// <summary>
    /// 基于波次数量规则，玩家每次通关获得的金币数
    /// </summary>
    public int WavesGoldCount
    { 
        get 
        {
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillWaveGoldCount)))
            {
                SkillWaveGoldCount skillWaveGoldCount=SkillManager.Instance().GetSkill<SkillWaveGoldCount>();
                wavesGoldCount = Mathf.RoundToInt((int)skillWaveGoldCount.GetValue(skillWaveGoldCount.Level + skillWaveGoldCount.TempLevel));
                return wavesGoldCount;
            }
            else
            {
                return 0;
            }
        } 
    }
    /// <summary>
    /// 玩家每次挖矿获得的水晶数量+附加装备技能
    /// </summary>
    public int CrystalsCount
    { 
        get
        {
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillDigCrystalCount)))
            {
                SkillDigCrystalCount skillCrystalCount=SkillManager.Instance().GetSkill<SkillDigCrystalCount>();
                crystalsCount = Mathf.RoundToInt((int)skillCrystalCount.GetValue(skillCrystalCount.Level + skillCrystalCount.TempLevel));
                return crystalsCount;
            }
            else
            {
                // Without SkillDigCrystalCount the count is 5 plus
                // BelroVexParameter.CrystalOutputCountAdd. The addend is clamped to at least -4,
                // so the result is never below 1: an addend of -10 gives 1, and 3 gives 8.
                return 5+Mathf.Clamp(BelroVexParameter.CrystalOutputCountAdd, -4, int.MaxValue);
            }
        } 
    }
    /// <summary>
    /// 打折概率
    /// </summary>
    public int UpgradeDisCount
    { 
        get 
        {
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillGoldDiscounts)))
            {
                SkillGoldDiscounts skillGoldDiscounts=SkillManager.Instance().GetSkill<SkillGoldDiscounts>();
                upgradeDisCount = Mathf.RoundToInt((int)skillGoldDiscounts.GetValue(skillGoldDiscounts.Level + skillGoldDiscounts.TempLevel));
                return upgradeDisCount;
            }
            else
            {
                return 0;
            }
        } 
    }
    /// <summary>
    /// 基于boss周的规则，击杀boss后额外获得的水晶数量
    /// </summary>
    public int BossCrystals 
    {
        get 
        {
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillBossAddedCrystalCount)))
            {
                SkillBossAddedCrystalCount skillBossAddedCrystalCount=SkillManager.Instance().GetSkill<SkillBossAddedCrystalCount>();
                bossCrystals = Mathf.RoundToInt((int)skillBossAddedCrystalCount.GetValue(skillBossAddedCrystalCount.Level + skillBossAddedCrystalCount.TempLevel));
                return bossCrystals;
            }
            else
            {
                return 0;
            }
        }
    }
    /// <summary>
    /// 玩家获得的金币倍数
    /// </summary>
    public float GoldMultiple
    { 
        get 
        {
            if (SkillManager.Instance().NowSkillList.Contains(typeof(SkillDropCoinsMulti)))
            {
                SkillDropCoinsMulti skillDropCoinsMulti=SkillManager.Instance().GetSkill<SkillDropCoinsMulti>();
                goldMultiple = skillDropCoinsMulti.GetValue(skillDropCoinsMulti.Level + skillDropCoinsMulti.TempLevel);
                return goldMultiple;
            }
            else
            {
                // Without the skill the multiple is 1, which leaves gold unchanged; the skill
                // value is used as a float.
                return 1;
            }
        } 
    }
}
