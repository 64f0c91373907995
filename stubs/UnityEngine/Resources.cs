// Stand-in for UnityEngine.Resources: assets the host or a test registers under a path.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) => s_Assets[path] = asset;

        public static Object Load(string path) => s_Assets.TryGetValue(path, out Object asset) ? asset : null;

        public static T Load<T>(string path) where T : Object
        {
            Object asset = Load(path);
            return asset as T ?? (asset as GameObject)?.GetComponent<T>();
        }
    }
}
