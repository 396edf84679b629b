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

    /// <summary>
    /// Builds factions lazily from the Faction table and caches one instance per id.
    /// </summary>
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

        FactionTable t = (FactionTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Faction,factionId);
        Faction faction = new Faction(factionId, t.GetName());

        // Cached before friends and foes are resolved. Factions that list each other then hit this
        // cache instead of recursing forever.
        aFactions.Add(factionId, faction);

        int[] ids = t.GetFirendlyFactionIds();
        foreach (var item in ids)
        {
            faction.AddFriendlyFaction(GetFaction(item));
        }

        int[] ids2 = t.GetOpposingFactionIds();
        foreach (var item in ids2)
        {
            faction.AddOpposingFaction(GetFaction(item));
        }
        return faction;
    }

    public List<Faction> GetFactions(AAvatar aAvatar)
    {
        List<Faction> ret = aAvatar.GetFaction();
        return ret;
    }
}
