using System;
using System.Globalization;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Base of the Huxley exceptions: an error code, and the values the thrower passed with it.
    /// </summary>
    [Serializable]
    public abstract class HuxleyException : Exception
    {
        protected HuxleyException(string message)
            : base(message)
        {
            Arguments = new object[0];
        }

        protected HuxleyException(ExceptionCodes exceptionCode)
            : base(exceptionCode.ToString())
        {
            ExceptionCode = exceptionCode;
            Arguments = new object[0];
        }

        protected HuxleyException(ExceptionCodes exceptionCode, Exception innerException)
            : base(exceptionCode + (innerException == null ? string.Empty : ": " + innerException.Message), innerException)
        {
            ExceptionCode = exceptionCode;
            Arguments = new object[0];
        }

        protected HuxleyException(ExceptionCodes exceptionCode, string message, Exception innerException)
            : base(message, innerException)
        {
            ExceptionCode = exceptionCode;
            Arguments = new object[0];
        }

        protected HuxleyException(ExceptionCodes exceptionCode, string message, params object[] arguments)
            : base(FormatMessage(message, arguments))
        {
            ExceptionCode = exceptionCode;
            Arguments = arguments ?? new object[0];
        }

        public ExceptionCodes ExceptionCode { get; }

        /// <summary>The values passed with the message (e.g. the rejected value).</summary>
        public object[] Arguments { get; }

        /// <summary>
        /// Fills {0}-style placeholders when the message has them; otherwise the values are
        /// appended so that they are not lost.
        /// </summary>
        private static string FormatMessage(string message, object[] arguments)
        {
            if (arguments == null || arguments.Length == 0) return message;
            if (message != null && message.Contains("{0"))
            {
                try
                {
                    return string.Format(CultureInfo.InvariantCulture, message, arguments);
                }
                catch (FormatException)
                {
                }
            }
            return message + " (" + string.Join(", ", Array.ConvertAll(arguments, a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
        }
    }
}
