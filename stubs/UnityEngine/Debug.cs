// Stand-in for the Unity engine: Debug, which prints the log to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static readonly Logger logger = new Logger();

        public static void Log(object message)
        {
            if (logger.logEnabled) Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            if (logger.logEnabled) Console.WriteLine("Error: " + message);
        }
    }
}
