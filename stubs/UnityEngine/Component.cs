// Stand-in for UnityEngine.Component: a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;

        public Transform transform => m_GameObject.m_Transform;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    }
}
