/*
 * Raised for business-logic or API-use errors, and adds no state of its own: each constructor
 * passes its arguments straight to HuxleyException.
 */
using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// An error in the business logic or in the use of the API.
    /// </summary>
    [Serializable]
    public class HuxleyApplicationException : HuxleyException
    {
        /// <summary>
        /// ExceptionCode is never set here, so it keeps the enum's default value.
        /// </summary>
        public HuxleyApplicationException(string message)
            : base(message)
        {
        }

        public HuxleyApplicationException(ExceptionCodes exceptionCode)
            : base(exceptionCode)
        {
        }

        /// <summary>
        /// The message is the code's name plus ": " and the inner message when an inner exception
        /// is given.
        /// </summary>
        public HuxleyApplicationException(ExceptionCodes exceptionCode, Exception innerException)
            : base(exceptionCode, innerException)
        {
        }

        /// <summary>
        /// For example, "Bad {0}" with 5 gives "Bad 5", and "Bad" with 5 gives "Bad (5)".
        /// </summary>
        public HuxleyApplicationException(ExceptionCodes exceptionCode, string message, params object[] arguments)
            : base(exceptionCode, message, arguments)
        {
        }
    }
}
