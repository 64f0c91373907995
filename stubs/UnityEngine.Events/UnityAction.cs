// Stand-in for UnityEngine.Events' UnityAction: a call without arguments.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
