// Stand-in for UnityEngine.RectTransform: a UI transform with a size.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
