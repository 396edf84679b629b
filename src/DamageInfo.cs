/*
 * Base damage message that only records the attacking avatar; subclasses read attack values
 * through it.
 */
using UnityEngine;

/// <summary>
/// 伤害信息 把发起攻击的人件下来存着
/// </summary>
internal class DamageInfo : IInfo
{
    private AAvatar user;

    internal DamageInfo(AAvatar user)
    {
        this.user = user;
    }

    internal AAvatar User { get => user; }
}
