// Stand-in for UnityEngine.Debug: writes the messages to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);

        public static void LogWarning(object message) => Console.Out.WriteLine(message);

        public static void LogError(object message) => Console.Out.WriteLine(message);
    }
}
