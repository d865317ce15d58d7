// Stand-in for the Unity engine's Debug: the log goes to the console, which is how a run shows what
// happened.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object a_message, Object a_context = null)
        {
            Console.WriteLine(a_message);
        }

        public static void LogFormat(string a_format, params object[] a_arguments)
        {
            Console.WriteLine(a_format, a_arguments);
        }

        public static void LogWarning(object a_message, Object a_context = null)
        {
            Console.WriteLine("Warning: " + a_message);
        }

        public static void LogError(object a_message, Object a_context = null)
        {
            Console.WriteLine("Error: " + a_message);
        }

        public static void LogException(Exception a_exception)
        {
            Console.WriteLine("Exception: " + a_exception);
        }
    }
}
