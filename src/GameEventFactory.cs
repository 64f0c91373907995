/*
 * Turns a location node's type and integer parameters into the game event that node starts. Every
 * fight node type, tutorial fights included, gets a FightGameEvent with all the listed enemies. A
 * boss node gets a BossFightGameEvent with the first enemy, an empty node gets null, and every
 * other type gets a SimpleGameEvent that carries the type.
 */
using Assets.Scripts.GameEvent;

public static class GameEventFactory
{
    /// <summary>
    /// Fights get the enemies that the parameters name; Nothing gets no event.
    /// </summary>
    public static BaseGameEvent GetGameEvent(LocationNode.NodeType type, int[] parameters)
    {
        // Each integer is cast to EnemyType by its enum position, so 0 is Slime and 5 is BossToad.
        // Values outside the enum are not rejected.
        EnemyType[] enemies = System.Array.ConvertAll(parameters, p => (EnemyType)p);
        switch (type)
        {
            case LocationNode.NodeType.NormalFight:
            case LocationNode.NodeType.HardFight:
            case LocationNode.NodeType.DoubleFight:
            case LocationNode.NodeType.TripleFight:
            case LocationNode.NodeType.DebugAllFight:
            case LocationNode.NodeType.Tutorial0:
            case LocationNode.NodeType.TutorialFakeFightTarget:
                return new FightGameEvent(enemies);
            case LocationNode.NodeType.BossFight:
                // Needs at least one parameter, because enemies[0] throws on an empty array.
                return new BossFightGameEvent(enemies[0]);
            case LocationNode.NodeType.Nothing:
                return null;
            default:
                return new SimpleGameEvent(type);
        }
    }
}
