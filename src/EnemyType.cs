/// <summary>
/// Every enemy type, with the bosses last.
/// </summary>
public enum EnemyType
{
    Slime,
    Goblin,
    Wolf,
    Skeleton,
    Ghost,
    BossToad,
    BossSnowQueen,
    BossWorm,
    BossCemetery,
    BossDragon
}
