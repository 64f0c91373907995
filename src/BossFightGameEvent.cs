/// <summary>
/// A game event that starts a fight against a single boss type.
/// </summary>
public class BossFightGameEvent : BaseGameEvent
{
    public EnemyType EnemyType;

    public BossFightGameEvent(EnemyType enemyType)
    {
        EnemyType = enemyType;
    }

    public override void StartEvent(GameHistoryManager history)
    {
        history.StartFight(EnemyType);
    }
}
