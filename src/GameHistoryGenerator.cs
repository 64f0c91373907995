using System;
using System.Collections.Generic;

public static class GameHistoryGenerator
{
    public static int NodeIDAvailable;

    private static readonly LocationNode.NodeType[] s_types = { LocationNode.NodeType.NormalFight, LocationNode.NodeType.DoubleFight,
        LocationNode.NodeType.TripleFight, LocationNode.NodeType.NormalEvent, LocationNode.NodeType.Tavern };

    /// <summary>
    /// The route of a run from its world and seed: a start node, four depths of two or three locations, each
    /// linked to one or two of the next depth, and the boss fight at the end. Returns the start node.
    /// </summary>
    public static LocationNode GenerateRoute(int world, int seed)
    {
        Random random = new Random(seed);
        WorldDefinition definition = WorldsDefinitions.Instance.WorldsAvailable[world];
        NodeIDAvailable = 0;
        LocationNode start = new LocationNode(LocationNode.NodeType.Nothing);
        List<LocationNode> previous = new List<LocationNode> { start };
        for (int depth = 1; depth <= 5; depth++)
        {
            List<LocationNode> nodes = new List<LocationNode>();
            int count = depth == 5 ? 1 : random.Next(2, Math.Min(3, 2 * previous.Count) + 1);
            for (int i = 0; i < count; i++)
            {
                int t = random.Next(s_types.Length);
                int[] enemies = new int[depth == 5 ? 1 : t < 3 ? t + 1 : 0];
                for (int e = 0; e < enemies.Length; e++)
                    enemies[e] = (int)(depth == 5 ? definition.Boss : definition.Enemies[random.Next(definition.Enemies.Length)]);
                nodes.Add(new LocationNode(depth == 5 ? LocationNode.NodeType.BossFight : s_types[t], enemies) { Depth = depth });
            }
            int links = Math.Max(previous.Count, count);
            for (int i = 0; i < links; i++)
                previous[i * previous.Count / links].AddNextNode(nodes[i * count / links]);
            previous = nodes;
        }
        return start;
    }
}
