// Stand-in for UnityEngine.MonoBehaviour: script components, their coroutines and Invokes.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.m_Done = true;
        }

        public void Invoke(string methodName, float time) => EngineHost.s_Invokes.Add((this, methodName, Time.time + time));
    }
}
