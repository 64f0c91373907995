/// <summary>
/// A game event that starts a fight against a list of enemies.
/// </summary>
public class FightGameEvent : BaseGameEvent
{
    public EnemyType EnemyType;
    public EnemyType[] Enemies;

    public FightGameEvent(EnemyType[] enemies)
    {
        EnemyType = enemies[0];
        Enemies = enemies;
    }

    public override void StartEvent(GameHistoryManager history)
    {
        history.StartFight(Enemies);
    }
}
