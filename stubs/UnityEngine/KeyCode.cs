// Stand-in for UnityEngine.KeyCode (the keys used here, with Unity's values).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Mouse0 = 323
    }
}
