public class FightGameEvent : BaseGameEvent
{
    public EnemyType EnemyType;

    public FightGameEvent(EnemyType enemyType)
    {
        EnemyType = enemyType;
    }
}
