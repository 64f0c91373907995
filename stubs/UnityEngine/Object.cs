// Stand-in for UnityEngine.Object: Unity's null rule, Destroy, DontDestroyOnLoad and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal string m_Name;
        internal bool m_Destroyed;

        private static readonly MethodInfo s_Copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public string name
        {
            get { return this is Component c ? c.m_GameObject.m_Name : m_Name; }
            set { if (this is Component c) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.m_Destroyed, yNull = y is null || y.m_Destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => exists != null;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj)
        {
            if (obj != null && !EngineHost.s_ToDestroy.Contains(obj))
                EngineHost.s_ToDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).m_GameObject;
            // This stub keeps the root of any object's tree; Unity warns and works only on root
            // objects or their components.
            go.transform.root.m_GameObject.m_DontDestroy = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new System.Collections.Generic.List<T>();
            // Only components are searched, so T = GameObject gives an empty array, unlike Unity,
            // which returns active GameObjects too.
            foreach (GameObject go in EngineHost.s_Objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                        if (c is T t && !c.m_Destroyed)
                            found.Add(t);
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null, true); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if (src == null)
            {
                // A shallow memberwise copy that shares lists and nested objects with the
                // original; Unity clones through serialization.
                Object copy = (Object)s_Copy.Invoke(original, null);
                copy.m_Name += "(Clone)";
                return (T)copy;
            }
            // Copy the hierarchy, then point the copies' fields at copies of what lies inside it.
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // Every field is copied, private and non-serialized ones too, whereas Unity's
            // Instantiate carries over only serialized fields.
            CopyTree(src, map);
            var clones = new List<object>(map.Values);
            foreach (object clone in clones)
                RemapFields(clone, map);
            foreach (object clone in clones)
                if (clone is MonoBehaviour mb)
                    mb.m_Awoken = mb.m_Started = false;
            GameObject root = (GameObject)map[src];
            root.m_Name += "(Clone)";
            root.m_Asset = root.m_DontDestroy = false;
            root.m_Transform.m_Parent = null;
            root.m_Transform.Attach(parent, worldPositionStays);
            foreach (object clone in clones)
                if (clone is GameObject go)
                    EngineHost.s_Objects.Add(go);
            if (root.activeInHierarchy)
                EngineHost.Activate(root);
            return (T)map[original];
        }

        private static void CopyTree(GameObject go, Dictionary<object, object> map)
        {
            map[go] = s_Copy.Invoke(go, null);
            foreach (Component c in go.m_Components)
                map[c] = s_Copy.Invoke(c, null);
            foreach (Transform child in go.m_Transform.m_Children)
                CopyTree(child.m_GameObject, map);
        }

        private static void RemapFields(object o, Dictionary<object, object> map)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(o), n = Remap(v, map);
                    if (!ReferenceEquals(v, n))
                        f.SetValue(o, n);
                }
        }

        // Objects inside the copied hierarchy become their copies; collections and serializable
        // data (as UnityEvent) are copied so that the copy shares none with the original.
        private static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType)
                return v;
            if (map.TryGetValue(v, out object n) || v is Object)
                return n ?? v;
            Type t = v.GetType();
            string ns = t.Namespace ?? "";
            if (v is Array a && a.Rank == 1)
                n = a.Clone();
            else if (t.IsGenericType && ns == "System.Collections.Generic")
                n = Activator.CreateInstance(t, v);
            else if (ns == "UnityEngine.Events" || t.IsDefined(typeof(SerializableAttribute), false) && !ns.StartsWith("System"))
                n = s_Copy.Invoke(v, null);
            else
                return v;
            map[v] = n;
            if (n is IList list)
                for (int i = 0; i < list.Count; i++)
                    list[i] = Remap(list[i], map);
            else if (!ns.StartsWith("System"))
                RemapFields(n, map);
            return n;
        }
    }
}
