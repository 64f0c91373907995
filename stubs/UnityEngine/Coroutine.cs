// Stand-in for UnityEngine.Coroutine and its yield instructions, stepped by EngineHost.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal bool m_EndOfFrame;
        internal int m_Frame;
        internal float m_Until;
        internal Coroutine m_WaitFor;
    }

    public sealed class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) => m_Seconds = seconds;
    }

    public sealed class WaitForEndOfFrame
    {
    }
}
