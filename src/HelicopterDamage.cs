/*
 * Damage message for helicopter attacks that adds nothing beyond the attacker.
 */
using UnityEngine;

internal class HelicopterDamage : DamageInfo
{
    internal HelicopterDamage(AAvatar user) : base(user)
    {
    }
}
