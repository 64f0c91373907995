/// <summary>
/// Rarity tiers for leaders.
/// </summary>
public enum LeaderRarity
{
    Rarity1,
    Rarity2,
    Rarity3
}
