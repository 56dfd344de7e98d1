using System.Diagnostics;
using System.Runtime.CompilerServices;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.Logging
{
    public static class LogManager
    {
        /// <summary>
        /// A logger named after the class that calls this (typically from a static field
        /// initialiser).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILogger GetCurrentClassLogger()
        {
            var type = new StackFrame(1, false).GetMethod()?.DeclaringType;
            return GetLogger(type?.FullName ?? "Default");
        }

        public static ILogger GetLogger(string name)
        {
            return new Logger(name);
        }
    }
}
