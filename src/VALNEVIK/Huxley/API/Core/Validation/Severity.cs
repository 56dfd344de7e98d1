namespace VALNEVIK.Huxley.API.Core.Validation
{
    /// <summary>
    /// An error stops a save; a warning may be confirmed by the user.
    /// </summary>
    public enum Severity
    {
        Error,
        Warning
    }
}
