// Stands in for the Android device/OS (Mono.Android): the system log. It is not the real thing.
using System;

namespace Android.Util
{
    /// <summary>
    /// The system log: each message is written to standard error as a "P/tag: message" line.
    /// </summary>
    public static class Log
    {
        public static int Info(string tag, string msg) => Write('I', tag, msg);

        public static int Warn(string tag, string msg) => Write('W', tag, msg);

        public static int Error(string tag, string msg) => Write('E', tag, msg);

        static int Write(char priority, string tag, string msg)
        {
            string line = priority + "/" + tag + ": " + msg;
            Console.Error.WriteLine(line);
            return line.Length;
        }
    }
}
