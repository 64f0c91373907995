// Stand-in for UnityEngine.Random: int ranges exclude the maximum, float ranges include it.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        public static void InitState(int seed) => s_Random = new System.Random(seed);

        /// <summary>
        /// Unity's value can be 1; NextDouble stops below it.
        /// </summary>
        public static float value => (float)s_Random.NextDouble();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return minInclusive >= maxExclusive ? minInclusive : s_Random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + value * (maxInclusive - minInclusive);
    }
}
