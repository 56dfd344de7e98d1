using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// An invalid value for, or a failure to read or write, stored data.
    /// </summary>
    [Serializable]
    public class HuxleyDataException : HuxleyException
    {
        public HuxleyDataException(string message)
            : base(message)
        {
        }

        public HuxleyDataException(ExceptionCodes exceptionCode)
            : base(exceptionCode)
        {
        }

        public HuxleyDataException(ExceptionCodes exceptionCode, Exception innerException)
            : base(exceptionCode, innerException)
        {
        }

        public HuxleyDataException(ExceptionCodes exceptionCode, string message, Exception innerException)
            : base(exceptionCode, message, innerException)
        {
        }

        public HuxleyDataException(ExceptionCodes exceptionCode, string message, params object[] arguments)
            : base(exceptionCode, message, arguments)
        {
        }

        /// <summary>
        /// The data exception that stands for a failure the database reported while saving.
        /// </summary>
        public static HuxleyDataException CreateDataException(Exception databaseException)
        {
            return new HuxleyDataException(ExceptionCodes.DataSaveFailed, databaseException.Message, databaseException);
        }
    }
}
