// Stand-in for the Unity engine's Debug: every line goes to Engine.Log; lines are not drawn.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
    }
}
