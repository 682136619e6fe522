// Stand-in for Mono.Android: Android.Util (IAttributeSet, Log).
using System;
using Android.Runtime;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
    }

    /// <summary>
    /// The device log: lines go to standard error as "L/tag: message", apart from what the host
    /// shows on standard output.
    /// </summary>
    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            return Write('D', tag, msg);
        }

        public static int Info(string tag, string msg)
        {
            return Write('I', tag, msg);
        }

        public static int Warn(string tag, string msg)
        {
            return Write('W', tag, msg);
        }

        public static int Error(string tag, string msg)
        {
            return Write('E', tag, msg);
        }

        /// <summary>
        /// "What a terrible failure": the most severe level.
        /// </summary>
        public static int Wtf(string tag, string msg)
        {
            return Write('A', tag, msg);
        }

        private static int Write(char level, string tag, string msg)
        {
            var line = level + "/" + tag + ": " + msg;
            Console.Error.WriteLine(line);
            return line.Length;
        }
    }
}
