// Stand-in for UnityEngine.GameObject: components, active state, and Find over live objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_Active = true;
        internal bool m_Asset;
        internal bool m_DontDestroy;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            m_Name = name;
            // Every object here gets a RectTransform; Unity gives a plain Transform unless
            // RectTransform is requested.
            m_Transform = new RectTransform(); // UI objects need one; a RectTransform is a Transform
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineHost.s_Objects.Add(this);
            foreach (Type type in components)
                if (type != typeof(RectTransform))
                    AddComponent(type);
        }

        public Transform transform => m_Transform;

        public GameObject gameObject => this;

        public bool activeSelf => m_Active;

        public bool activeInHierarchy
        {
            get
            {
                Transform p = m_Transform.m_Parent;
                return m_Active && !m_Destroyed && (p == null ? !m_Asset : p.m_GameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_Active)
                return;
            bool was = activeInHierarchy;
            m_Active = value;
            EngineHost.Changed(this, was);
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
                EngineHost.Wake(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.m_Active)
                return;
            foreach (Component c in go.m_Components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in go.m_Transform.m_Children)
                Collect(child.m_GameObject, found, includeInactive);
        }

        /// <summary>
        /// Compares whole names only; Unity treats a name containing '/' as a path down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.s_Objects)
                if (go.m_Name == name && go.activeInHierarchy)
                    return go;
            return null;
        }
    }
}
