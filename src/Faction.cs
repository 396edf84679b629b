/*
 * Keeps a faction's unique member list and one-way lists of friendly and opposing factions. It
 * answers how it relates to another faction, or to an avatar through the factions FactionManager
 * lists for that avatar.
 */
using System.Collections.Generic;

/// <summary>
/// 派系类
/// </summary>
public class Faction
{
    //内容
    private int Id;
    private string Name;

    private List<AAvatar> factionMember = new List<AAvatar>();

    //派系关系
    private List<Faction> friendlyFactions = new List<Faction>();
    private List<Faction> opposingFactions = new List<Faction>();

    //基于ID名字构造
    public Faction(int id, string name)
    {
        Id = id;

        Name = name;
    }

    //添加方法
    internal void AddFriendlyFaction(Faction faction)
    {
        // Relations are one-way and not deduplicated: adding B here does not make B friendly to
        // this faction.
        friendlyFactions.Add(faction);
    }

    internal void AddOpposingFaction(Faction faction)
    {
        opposingFactions.Add(faction);
    }

    internal int GetId()
    {
        return Id;
    }

    public override string ToString()
    {
        return Name;
    }

    internal AAvatar[] GetFactionMember()
    {
        // Returns a copy, so callers cannot change the member list through it.
        return factionMember.ToArray();
    }

    public FactionRelationship GetFactionRelationship(Faction faction2)
    {
        FactionRelationship r = FactionRelationship.Indifference;

        if (friendlyFactions.Contains(faction2))
        {
            r = FactionRelationship.Friendly;
        }

        // Checked after the friendly list, so a faction in both lists counts as Opposing.
        if (opposingFactions.Contains(faction2))
        {
            r = FactionRelationship.Opposing;
        }

        return r;
    }

    internal void JoinMember(AAvatar avatar)
    {
        if (!factionMember.Contains(avatar))
        {
            factionMember.Add(avatar);
        }
    }

    internal virtual void RemoveMember(AAvatar avatar)
    {
        if (factionMember.Contains(avatar))
        {
            factionMember.Remove(avatar);
        }
    }

    /// <summary>
    /// 检查这个单位和派系的关系
    /// 有任何一个是敌对, 就是敌对
    /// 否则取最后一个派系的关系
    /// </summary>
    internal FactionRelationship GetActorRelationship(AAvatar avatar)
    {
        // Any opposing faction returns at once; otherwise the last one's result wins, so Friendly
        // then Indifference yields Indifference, and no factions yields Indifference.
        FactionRelationship r = FactionRelationship.Indifference;

        List<Faction> owner_factions = FactionManager.Instance().GetFactions(avatar);

        foreach (Faction f in owner_factions)
        {
            r = GetFactionRelationship(f);

            if (r == FactionRelationship.Opposing)
            {
                return r;
            }
        }

        return r;
    }
}
