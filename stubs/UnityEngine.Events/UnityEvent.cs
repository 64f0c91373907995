// Stand-in for UnityEngine.Events' UnityEvent: the runtime listeners of an event.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<UnityAction> m_calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_calls.Add(call);
        public void RemoveAllListeners() => m_calls.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in m_calls.ToArray())
                call();
        }
    }
}
