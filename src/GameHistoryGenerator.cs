public static class GameHistoryGenerator
{
    public static int NodeIDAvailable;

    /// <summary>
    /// The route of a run from its world and seed: a start node, a few depths of locations and the
    /// boss fight at the end. Returns the start node.
    /// </summary>
    public static LocationNode GenerateRoute(int world, int seed)
    {
        throw new System.NotImplementedException();
    }
}
