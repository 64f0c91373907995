/// <summary>
/// Difficulty tiers an enemy can carry.
/// </summary>
public enum EnemyDifficulty
{
    None,
    Noob,
    Hard,
    VeryHard
}
