// Stand-in for UnityEngine.RuntimePlatform (the platforms used here, with Unity's values).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }
}
