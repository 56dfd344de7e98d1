namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Low-level error codes, numbered as the ExceptionCodes they are cast to.
    /// </summary>
    public enum SystemExceptionCodes
    {
        ERR_INSERT = ExceptionCodes.DataSaveFailed
    }
}
