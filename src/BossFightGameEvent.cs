public class BossFightGameEvent : BaseGameEvent
{
    public EnemyType EnemyType;

    public BossFightGameEvent(EnemyType enemyType)
    {
        EnemyType = enemyType;
    }
}
