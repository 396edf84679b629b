/*
 * Carries a bomb hit's attacker; only a BeastAvatar attacker yields damage, read from its
 * BeastActorData BoxAttackDamage, and any other attacker gives 0.
 */
using UnityEngine;

internal class BombDamageInfo : DamageInfo
{
    internal BombDamageInfo(AAvatar user) : base(user)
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
}
