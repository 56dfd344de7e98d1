/*
 * Thrown for refused logins, licences or permissions; each constructor passes its arguments
 * unchanged to HuxleyException, which builds the message and stores the error code and argument
 * list.
 */
using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// A refused login, licence or permission.
    /// </summary>
    [Serializable]
    public class HuxleySecurityException : HuxleyException
    {
        /// <summary>
        /// No code is passed, so ExceptionCode keeps its default value.
        /// </summary>
        public HuxleySecurityException(string message)
            : base(message)
        {
        }

        public HuxleySecurityException(ExceptionCodes exceptionCode)
            : base(exceptionCode)
        {
        }

        public HuxleySecurityException(ExceptionCodes exceptionCode, Exception innerException)
            : base(exceptionCode, innerException)
        {
        }

        public HuxleySecurityException(ExceptionCodes exceptionCode, string message, Exception innerException)
            : base(exceptionCode, message, innerException)
        {
        }

        /// <summary>
        /// Placeholders such as {0} are filled from arguments; otherwise the values are appended in
        /// parentheses.
        /// </summary>
        public HuxleySecurityException(ExceptionCodes exceptionCode, string message, params object[] arguments)
            : base(exceptionCode, message, arguments)
        {
        }
    }
}
