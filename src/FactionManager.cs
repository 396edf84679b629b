/*
 * Builds Faction objects from the faction table on demand and caches one per id, linking each
 * faction to its friendly and opposing factions.
 */
using System.Collections.Generic;
using UnityEngine;

internal class FactionManager
{
    private static FactionManager instance;
    private Dictionary<int, Faction> aFactions;

    public FactionManager()
    {
    }

    public static FactionManager Instance()
    {
        if (instance == null)
        {
            instance = new FactionManager();
        }
        return instance;
    }

    internal Faction GetFaction(int factionId)
    {
        if (aFactions == null)
        {
            aFactions = new Dictionary<int, Faction>();
        }
        if (aFactions.ContainsKey(factionId))
        {
            return aFactions[factionId];
        }

        FactionTable factionTable = (FactionTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Faction,factionId);
        Faction faction = new Faction(factionId, factionTable.GetName());

        // The faction is cached before its relations are resolved, so cycles end. If A lists B as
        // friendly and B lists A, the recursive call for A finds the cached A instead of recursing
        // again.
        aFactions.Add(factionId, faction);

        int[] friendlyIds = factionTable.GetFirendlyFactionIds();
        foreach (var item in friendlyIds)
        {
            faction.AddFriendlyFaction(GetFaction(item));
        }

        int[] opposingIds = factionTable.GetOpposingFactionIds();
        foreach (var item in opposingIds)
        {
            faction.AddOpposingFaction(GetFaction(item));
        }
        return faction;
    }

    public List<Faction> GetFactions(AAvatar aAvatar)
    {
        // Delegates to the avatar; this manager's faction cache is not consulted.
        return aAvatar.GetFaction();
    }
}
