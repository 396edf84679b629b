/*
 * Carries a box attack's attacker and, for a BeastAvatar, exposes its BoxAttackDamage and
 * BoxAttackCritical; other attackers give 0 for both.
 */
using UnityEngine;

internal class BoxDamageInfo : DamageInfo
{
    public BoxDamageInfo(AAvatar user) : base(user)
    {

    }

    // 攻击力
    internal int ATk
    {
        get
        {
            if (User is BeastAvatar)
            {
                return (User.GetContents().GetActorData() as BeastActorData).BoxAttackDamage;
            }

            return 0;
        }
    }

    // 暴击
    internal int GetCriticalChance()
    {
        // PlayerAvatar reads this as a percent: 25 means a 25% chance of double damage.
        if (User is BeastAvatar)
        {
            return (User.GetContents().GetActorData() as BeastActorData).BoxAttackCritical;
        }
        return 0;
    }
}
