/// <summary>
/// Every run effect; the last two have explicit values.
/// </summary>
public enum RunEffectType
{
    EnemyLifeUp,
    EnemyAttackUp,
    LessGold,
    FreeTavernHeal,
    Sales,
    MoreGold,
    HardCore1 = 13,
    HardCore2 = 14
}
