// Stand-in for Unity's Debug: each message is one WriteLine on standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_lock = new object();

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        // Unity prints a null message as "Null".
        static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_lock)
            {
                Console.Out.WriteLine(prefix + text);
            }
        }
    }
}
