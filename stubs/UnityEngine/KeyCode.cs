// Stand-in for UnityEngine.KeyCode (the keys used here, with Unity's values).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
        Mouse0 = 323,
        Mouse1 = 324
    }
}
