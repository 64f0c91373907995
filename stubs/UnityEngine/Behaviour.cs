// Stand-in for UnityEngine.Behaviour: a component that can be enabled or disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        /// <summary>
        /// Enabled is kept here, not in the native engine as in Unity.
        /// </summary>
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value == m_Enabled)
                    return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && mb.m_Awoken && m_GameObject.activeInHierarchy)
                {
                    if (value)
                        EngineHost.Enable(mb);
                    else
                        EngineHost.Call(mb, "OnDisable");
                }
            }
        }
    }
}
