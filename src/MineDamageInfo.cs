/*
 * Carries a mine's attacker and gives MinetAttackDamage from PlayerActorData only when that
 * attacker is the PlayerAvatar, else 0.
 */
using UnityEngine;

/// <summary>
/// 地雷伤害信息
/// </summary>
internal class MineDamageInfo : DamageInfo
{
    internal MineDamageInfo(AAvatar user) : base(user)
    {

    }

    // 攻击力
    internal int MineATK
    {
        get
        {
            if (User is PlayerAvatar)
            {
                return PlayerActorData.Instance().MinetAttackDamage;
            }

            return 0;
        }
    }
}
