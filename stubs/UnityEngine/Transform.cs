// Stand-in for UnityEngine.Transform: the object tree, position and scale (no rotation).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 lossyScale => m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale);

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, localPosition); }
            set { localPosition = m_Parent == null ? value : Divide(value - m_Parent.position, m_Parent.lossyScale); }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public Transform root => m_Parent == null ? this : m_Parent.root;

        public int childCount => m_Children.Count;

        public Transform GetChild(int index) => m_Children[index];

        public void SetAsFirstSibling()
        {
            // A root keeps its place here; Unity reorders it among the scene's root objects.
            if (m_Parent == null)
                return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(0, this);
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = m_GameObject.activeInHierarchy;
            Attach(p, worldPositionStays);
            EngineHost.Changed(m_GameObject, was);
        }

        internal void Attach(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            m_Parent?.m_Children.Remove(this);
            // No check against parenting into its own subtree; Unity refuses such a parent with an
            // error.
            m_Parent = p;
            p?.m_Children.Add(this);
            if (!worldPositionStays)
                return;
            position = pos;
            localScale = p == null ? scale : Divide(scale, p.lossyScale);
        }

        // A name or a path of names ("a/b") below this transform.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.m_Children.Find(c => c.m_GameObject.m_Name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        private static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
        }
    }
}
