// Stand-in for UnityEngine.RectTransform: a UI transform with a size; anchoredPosition is the local x, y.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
