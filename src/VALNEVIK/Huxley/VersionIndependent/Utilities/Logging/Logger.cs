/*
 * Each level method passes its level name to Write. Write formats the message with the invariant
 * culture only when arguments are given, adds the exception text on a new line when one is passed,
 * and sends a single "LEVEL name: message" line to Trace.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.Logging
{
    /// <summary>
    /// Writes messages, prefixed with level and logger name, to the trace listeners
    /// (<see cref="Trace"/>).
    /// </summary>
    public class Logger : ILogger
    {
        public Logger(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public void Debug(string format, params object[] args)
        {
            Write("DEBUG", format, args, null);
        }

        public void Info(string format, params object[] args)
        {
            Write("INFO", format, args, null);
        }

        public void Warn(string format, params object[] args)
        {
            Write("WARN", format, args, null);
        }

        public void Error(string format, params object[] args)
        {
            Write("ERROR", format, args, null);
        }

        public void ErrorException(string message, Exception exception)
        {
            Write("ERROR", message, null, exception);
        }

        private void Write(string level, string format, object[] args, Exception exception)
        {
            // With no arguments the format is used as it stands, so braces in a plain message
            // cannot make string.Format throw; ErrorException passes null arguments and relies on
            // this.
            var message = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            if (exception != null)
                message += Environment.NewLine + exception;
            Trace.WriteLine($"{level} {Name}: {message}");
        }
    }
}
