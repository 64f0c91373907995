/*
 * Lists the leaders a player can get and the XP thresholds for levels. GetNewLeaderInstance picks
 * a random leader of a given rarity and builds a level 1 instance from its data. The other methods
 * look a leader's data up by type. Awake always overwrites Instance, so the last one created wins.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderInformations : MonoBehaviour
{
    public static LeaderInformations Instance;

    /// <summary>
    /// XP at the start of each level: index 0 is level 1's start.
    /// </summary>
    public int[] XpLeaderPerLevel = { 0, 100, 250, 450, 700 };

    public List<LeaderData> Leaders = new List<LeaderData>
    {
        new LeaderData(0, "Alden", HeroClass.Archer, LeaderRarity.Rarity1, 0, 30, 5, 5, 1),
        new LeaderData(1, "Mira", HeroClass.Support, LeaderRarity.Rarity1, 0, 25, 3, 4, 1),
        new LeaderData(2, "Corvin", HeroClass.Archer, LeaderRarity.Rarity2, 1, 40, 7, 6, 2),
        new LeaderData(3, "Sela", HeroClass.Support, LeaderRarity.Rarity3, 1, 35, 5, 6, 2)
    };

    void Awake()
    {
        Instance = this;
    }

    public LeaderData GetLeaderFromType(int leaderType)
    {
        // Returns null when no leader has that type, so GetRarity then throws.
        return Leaders.Find(l => l.LeaderType == leaderType);
    }

    public LeaderRarity GetRarity(LeaderInstance leader)
    {
        return GetLeaderFromType(leader.LeaderType).Rarity;
    }

    public LeaderInstance GetNewLeaderInstance(LeaderRarity rarity)
    {
        List<LeaderData> leaders = Leaders.FindAll(l => l.Rarity == rarity);
        // Random.Range with integers excludes the upper bound, so every leader of the rarity can
        // be drawn. Each rarity here has at least one leader, and an empty match would make the
        // index throw.
        LeaderData data = leaders[Random.Range(0, leaders.Count)];
        return new LeaderInstance { LeaderType = data.LeaderType, Name = data.Name, HeroClass = data.Class, LeaderCapacity = data.LeaderCapacity,
            Level = 1, XP = XpLeaderPerLevel[0], Attack = data.Attack, LifeMax = data.Life };
    }
}
