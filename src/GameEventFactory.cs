using Assets.Scripts.GameEvent;

public static class GameEventFactory
{
    /// <summary>
    /// Fights get the EnemyType that the first parameter names; Nothing gets no event.
    /// </summary>
    public static BaseGameEvent GetGameEvent(LocationNode.NodeType type, int[] parameters)
    {
        EnemyType enemy = parameters.Length > 0 ? (EnemyType)parameters[0] : default(EnemyType);
        switch (type)
        {
            case LocationNode.NodeType.NormalFight:
            case LocationNode.NodeType.HardFight:
            case LocationNode.NodeType.DoubleFight:
            case LocationNode.NodeType.TripleFight:
            case LocationNode.NodeType.DebugAllFight:
            case LocationNode.NodeType.Tutorial0:
            case LocationNode.NodeType.TutorialFakeFightTarget:
                return new FightGameEvent(enemy);
            case LocationNode.NodeType.BossFight:
                return new BossFightGameEvent(enemy);
            case LocationNode.NodeType.Nothing:
                return null;
            default:
                return new SimpleGameEvent(type);
        }
    }
}
