// Stand-in for UnityEngine.Rigidbody2D: keeps its body type; no physics runs.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Static = 2
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
    }
}
