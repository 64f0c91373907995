// Stand-in for UnityEngine.Canvas: keeps its sorting order and draws nothing.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}
