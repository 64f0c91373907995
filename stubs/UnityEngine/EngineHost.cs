// Not Unity API: the player loop that the host and the tests step, doing Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Called by SceneManager.LoadScene(name) to build the new scene.
        public static Func<string, bool> SceneBuilder;

        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static List<Object> s_ToDestroy = new List<Object>();
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour Target, string Method, float Time)> s_Invokes = new List<(MonoBehaviour, string, float)>();
        private static List<MonoBehaviour> s_ToStart = new List<MonoBehaviour>();
        private static List<MonoBehaviour> s_Started = new List<MonoBehaviour>();
        private static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        // Slack for float clock sums, so that a wait of n frames' time ends after n frames.
        private const float Epsilon = 1E-04f;

        public static void Step(float deltaTime = 1f / 60f)
        {
            // deltaTime is not capped here; Unity limits it to Time.maximumDeltaTime.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.unscaledDeltaTime = deltaTime;
            Time.time += Time.deltaTime;
            Time.unscaledTime += deltaTime;
            // Advances with the stepped time here, whereas Unity's follows the real clock.
            Time.realtimeSinceStartup += deltaTime;
            Time.frameCount++;
            Input.s_Down.UnionWith(Input.s_Next);
            Input.s_Next.Clear();

            for (int i = 0; i < s_ToStart.Count; i++)
            {
                MonoBehaviour mb = s_ToStart[i];
                if (mb.m_Started || mb.m_Destroyed || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy)
                    continue;
                mb.m_Started = true;
                s_Started.Add(mb);
                if (Call(mb, "Start") is IEnumerator routine)
                    StartCoroutine(mb, routine);
            }
            s_ToStart.Clear();

            // Only Update is called each frame here; Unity also calls FixedUpdate and LateUpdate.
            foreach (MonoBehaviour mb in s_Started.ToArray())
                if (!mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy)
                    Call(mb, "Update");

            foreach (var invoke in s_Invokes.ToArray())
                if (invoke.Time <= Time.time + Epsilon && s_Invokes.Remove(invoke) && !invoke.Target.m_Destroyed)
                    Call(invoke.Target, invoke.Method);

            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_EndOfFrame)
                    continue;
                if (co.m_WaitFor != null)
                {
                    if (!co.m_WaitFor.m_Done)
                        continue;
                    co.m_WaitFor = null;
                }
                else if (Time.frameCount < co.m_Frame || Time.time + Epsilon < co.m_Until)
                    continue;
                Advance(co);
            }
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (!co.m_Done && co.m_EndOfFrame)
                {
                    co.m_EndOfFrame = false;
                    Advance(co);
                }
            s_Coroutines.RemoveAll(co => co.m_Done);

            while (s_ToDestroy.Count > 0)
            {
                Object obj = s_ToDestroy[0];
                s_ToDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            Input.s_Down.Clear();
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (double t = 0; t < seconds - deltaTime / 2; t += deltaTime)
                Step(deltaTime);
        }

        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (go.m_Transform.m_Parent == null)
                    DestroyNow(go);
            s_Objects.Clear();
            s_ToDestroy.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_ToStart.Clear();
            s_Started.Clear();
            Resources.s_Assets.Clear();
            Input.s_Next.Clear();
            Input.s_Down.Clear();
            Time.timeScale = 1f;
            Time.deltaTime = Time.unscaledDeltaTime = Time.time = Time.unscaledTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            SceneManager.s_Active = "";
        }

        public static void PressKey(KeyCode key) => Input.s_Next.Add(key);

        public static void PressScreen() => Input.s_Next.Add(KeyCode.Mouse0);

        // An asset: no lifecycle calls for it or anything below it, unseen by GameObject.Find, kept by LoadScene.
        public static GameObject NewPrefab(string name)
        {
            return new GameObject(name) { m_Asset = true };
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            var key = (mb.GetType(), name);
            if (!s_Methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_Methods[key] = method;
            }
            // An exception from the called method is not caught, so inside Step it ends the frame
            // early; Unity logs it and carries on with the other scripts.
            return method?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        // A component becomes alive on an active object: Awake once, then OnEnable when enabled.
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
                Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            Call(mb, "OnEnable");
            if (!mb.m_Started)
                s_ToStart.Add(mb);
        }

        internal static void Changed(GameObject go, bool wasActive)
        {
            bool active = go.activeInHierarchy;
            if (active && !wasActive)
                Activate(go);
            else if (wasActive && !active)
                Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy)
                    Wake(mb);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.activeInHierarchy)
                    Activate(child.m_GameObject);
        }

        private static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken)
                {
                    StopCoroutines(mb);
                    if (mb.m_Enabled)
                        Call(mb, "OnDisable");
                }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_Active)
                    Deactivate(child.m_GameObject);
        }

        /// <summary>
        /// A Transform passed on its own is silently ignored here, whereas Unity logs an error.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                go.m_Active = false;
                foreach (Transform child in go.m_Transform.m_Children.ToArray())
                    DestroyNow(child.m_GameObject);
                foreach (Component c in go.m_Components.ToArray())
                    if (!(c is Transform))
                        DestroyNow(c);
                go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Destroyed = true;
                s_Objects.Remove(go);
            }
            else if (obj is Transform)
                return;
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.m_Awoken && mb.m_Enabled && mb.m_GameObject.activeInHierarchy)
                        Call(mb, "OnDisable");
                    if (mb.m_Awoken)
                        Call(mb, "OnDestroy");
                    s_Started.Remove(mb);
                }
                c.m_GameObject.m_Components.Remove(c);
            }
            obj.m_Destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines)
                if (ReferenceEquals(co.m_Owner, owner))
                    co.m_Done = true;
        }

        // Runs the routine to its next wait; a yielded IEnumerator runs inside it to its end.
        private static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                if (!top.MoveNext())
                {
                    co.m_Stack.Pop();
                    co.m_Done |= co.m_Stack.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                    co.m_Stack.Push(nested);
                else if (current is Coroutine other)
                {
                    if (other.m_Done)
                        continue;
                    co.m_WaitFor = other;
                    return;
                }
                else if (current is WaitForEndOfFrame)
                {
                    co.m_EndOfFrame = true;
                    return;
                }
                else
                {
                    // Resumed after those that yielded before it, as Unity's delayed calls run in order.
                    s_Coroutines.Remove(co);
                    s_Coroutines.Add(co);
                    co.m_Frame = Time.frameCount + 1;
                    co.m_Until = current is WaitForSeconds wait ? Time.time + wait.m_Seconds : 0f;
                    return;
                }
            }
        }
    }
}
