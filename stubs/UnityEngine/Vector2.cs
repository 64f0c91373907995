// Stand-in for UnityEngine.Vector2.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
    }
}
