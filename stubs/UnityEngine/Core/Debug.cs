// Stand-in for the engine's Debug: each message is one line on the console (Console.Out, with a
// "Warning: ", "Error: " or "Exception: " prefix) and, as it was given, in EngineHost.Log; it also
// goes to Application's log callbacks. Nothing is drawn, so DrawLine/DrawRay do nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(LogType type, object message, string stackTrace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Warning ? "Warning: " : type == LogType.Error ? "Error: " : type == LogType.Exception ? "Exception: " : type == LogType.Assert ? "Assert: " : "";
            Console.Out.WriteLine(prefix + text);
            EngineHost.Log.Add(text);
            Application.Notify(text, stackTrace, type);
        }

        public static void Log(object message) => Write(LogType.Log, message);
        /// <summary>
        /// The context argument is ignored here; in Unity it only links the console entry to that
        /// object in the editor.
        /// </summary>
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
            Console.Out.WriteLine(exception.StackTrace);
        }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        public static void Assert(bool condition, object message, Object context) => Assert(condition, message);

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
        /// <summary>
        /// Break does nothing in this stub, unlike Unity, where it pauses the editor's play mode.
        /// </summary>
        public static void Break() { }
    }
}
