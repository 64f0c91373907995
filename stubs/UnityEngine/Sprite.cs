// Stand-in for UnityEngine.Sprite: a named blank image.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
