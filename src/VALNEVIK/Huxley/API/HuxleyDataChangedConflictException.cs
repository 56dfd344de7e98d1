using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Raised when a row was changed by someone else since it was read (row version mismatch).
    /// </summary>
    [Serializable]
    public class HuxleyDataChangedConflictException : HuxleyException
    {
        public HuxleyDataChangedConflictException()
            : base(ExceptionCodes.DataConflictException)
        {
        }
    }
}
