using UnityEngine;

/// <summary>
/// The shop's packs and the handling of leaders the player already has.
/// </summary>
public static class ShopCanvas
{
    /// <summary>
    /// Two bronze leaders and one silver.
    /// </summary>
    public static void BuyStarterPackMethod(bool showLoot)
    {
        PlayerGameplay.Instance.StarterpackBought = true;
        GiveLeaders(showLoot, LeaderRarity.Rarity1, LeaderRarity.Rarity1, LeaderRarity.Rarity2);
    }

    /// <summary>
    /// One bronze leader and two silver.
    /// </summary>
    public static void BuyMercenaryPackMethod(bool showLoot)
    {
        PlayerGameplay.Instance.MercenaryPackBought = true;
        GiveLeaders(showLoot, LeaderRarity.Rarity1, LeaderRarity.Rarity2, LeaderRarity.Rarity2);
    }

    public static bool IsDuplicate(int leaderType)
    {
        return PlayerGameplay.Instance.LeadersUnlocked.Exists(leader => leader.LeaderType == leaderType);
    }

    /// <summary>
    /// The duplicate becomes XP, by its rarity, for the leader of the same type the player has.
    /// </summary>
    public static void DuplicateBehavior(LeaderInstance leader)
    {
        StatsData datas = MainMenuScene.Instance.Datas;
        int xp = 0;
        switch (LeaderInformations.Instance.GetRarity(leader))
        {
            case LeaderRarity.Rarity1:
                xp = datas.LeaderRemovedXPGivenBronze;
                break;
            case LeaderRarity.Rarity2:
                xp = datas.LeaderRemovedXPGivenSilver;
                break;
            case LeaderRarity.Rarity3:
                xp = datas.LeaderRemovedXPGivenGold;
                break;
        }

        PlayerGameplay.Instance.LeadersUnlocked.Find(owned => owned.LeaderType == leader.LeaderType).XP += xp;
    }

    private static void GiveLeaders(bool showLoot, params LeaderRarity[] rarities)
    {
        foreach (LeaderRarity rarity in rarities)
        {
            LeaderInstance leader = LeaderInformations.Instance.GetNewLeaderInstance(rarity);
            bool duplicate = IsDuplicate(leader.LeaderType);

            if (duplicate)
            {
                DuplicateBehavior(leader);
            }
            else
            {
                PlayerGameplay.Instance.LeadersUnlocked.Add(leader);
                PlayerGameplay.Instance.PersistentLeader.Add(leader);
            }

            if (showLoot)
            {
                ResourcesManager.Instance.Instantiate<LeaderLootCanvas>(ResourcesCollection.UI, ResourcesUI.LeaderLootCanvas).Initialize(leader, duplicate);
            }
        }

        SaveManager.Instance.SaveGlobal();
    }
}
