// Stand-in for UnityEngine.RuntimePlatform (the platforms used here, with Unity's values).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11
    }
}
