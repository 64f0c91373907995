public enum RunEffectType
{
    EnemyLifeUp,
    EnemyAttackUp,
    LessGold,
    FreeTavernHeal,
    Sales,
    MoreGold
}
