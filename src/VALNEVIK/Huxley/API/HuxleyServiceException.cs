/*
 * Thrown for service failures; every constructor forwards unchanged to HuxleyException, which
 * builds the message and stores the code and arguments.
 */
using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// A failure of a service, such as reading a tax table file.
    /// </summary>
    [Serializable]
    public class HuxleyServiceException : HuxleyException
    {
        /// <summary>
        /// No code is passed, so ExceptionCode keeps its default value.
        /// </summary>
        public HuxleyServiceException(string message)
            : base(message)
        {
        }

        public HuxleyServiceException(ExceptionCodes exceptionCode)
            : base(exceptionCode)
        {
        }

        /// <summary>
        /// The message becomes the code's name, followed by ": " and the inner message when an
        /// inner exception is given.
        /// </summary>
        public HuxleyServiceException(ExceptionCodes exceptionCode, Exception innerException)
            : base(exceptionCode, innerException)
        {
        }

        public HuxleyServiceException(ExceptionCodes exceptionCode, string message, Exception innerException)
            : base(exceptionCode, message, innerException)
        {
        }

        public HuxleyServiceException(ExceptionCodes exceptionCode, string message, params object[] arguments)
            : base(exceptionCode, message, arguments)
        {
        }
    }
}
