/*
 * Carries a bullet's attacker and, only when it is the PlayerAvatar, reads damage, critical,
 * explosion, frost and drain values from the shared PlayerActorData; any other attacker gets 0 or
 * false for each.
 */
using UnityEngine;

/// <summary>
/// 子弹伤害信息
/// </summary>
internal class BulletDamageInfo : DamageInfo
{
    internal BulletDamageInfo(AAvatar user) : base(user)
    {
    }

    // 攻击力
    internal int ATk
    {
        get
        {
            if (User is PlayerAvatar)
            {
                return PlayerActorData.Instance().BulletAttackDamage;
            }
            return 0;
        }
    }

    // 暴击
    internal int GetCriticalChance()
    {
        int CriticalChance = 0;

        if (User is PlayerAvatar)
        {
            CriticalChance = PlayerActorData.Instance().BulletCriticalChance;
        }

        return CriticalChance;
    }

    // 爆炸几率概率为1的时候爆炸
    internal bool GetExplodeChance()
    {
        // Explosion is all-or-nothing: a value below 1 gives false, and 1 or above gives true.
        bool bombBullet = false;

        if (User is PlayerAvatar)
        {
            bombBullet = PlayerActorData.Instance().ExplosiveBulletPreposition >= 1;
        }

        return bombBullet;
    }

    // 爆炸范围
    internal float GetExplosiveRadius()
    {
        // Only the player gets a radius from PlayerActorData; other attackers get 0.
        if (User is PlayerAvatar)
        {
            return PlayerActorData.Instance().ExplosiveBulletRange;
        }
        return 0;
    }

    // 冻伤几率
    internal int GetFrozenChance()
    {
        int frozenChance = 0;

        if (User is PlayerAvatar)
        {
            frozenChance = PlayerActorData.Instance().FrozenChance;
        }

        return frozenChance;
    }

    /// <summary>
    /// 汲取生命值的百分比
    /// </summary>
    internal int GetDrainLifePoint()
    {
        // Returned as read from PlayerActorData, with no clamping here.
        int drainLifePercentage = 0;

        if (User is PlayerAvatar)
        {
            drainLifePercentage = PlayerActorData.Instance().DrainLifePercentage;
        }

        return drainLifePercentage;
    }
}
