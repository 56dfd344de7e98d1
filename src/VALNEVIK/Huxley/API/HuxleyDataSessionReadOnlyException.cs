using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Raised when changes are submitted through a read-only data session.
    /// </summary>
    [Serializable]
    public class HuxleyDataSessionReadOnlyException : HuxleyException
    {
        public HuxleyDataSessionReadOnlyException()
            : base(ExceptionCodes.DataSessionReadOnly)
        {
        }
    }
}
