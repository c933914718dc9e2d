// Plain stand-in for the Unity engine's Debug, written for this project. Log prints a line to standard output;
// every logged line (errors included) is also kept in Debug.LogLines for tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static readonly List<string> LogLines = new List<string>();

        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            LogLines.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Draws nothing.</summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }

        internal static void LogError(string message)
        {
            LogLines.Add(message);
            Console.Error.WriteLine(message);
        }

        /// <summary>As Unity, an exception in a script is logged and the frame goes on.</summary>
        internal static void LogException(Exception e)
        {
            LogError(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
    }
}
