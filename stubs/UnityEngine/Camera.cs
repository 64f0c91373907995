// Stand-in for UnityEngine.Camera: renders nothing; screen space equals world space.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Any enabled camera counts here; Unity needs the MainCamera tag.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.s_Objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.m_Enabled && go.activeInHierarchy)
                        return camera;
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }
}
