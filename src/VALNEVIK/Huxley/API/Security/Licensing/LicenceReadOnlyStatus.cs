namespace VALNEVIK.Huxley.API.Security.Licensing
{
    /// <summary>
    /// Whether a licence lets the file be changed.
    /// </summary>
    public enum LicenceReadOnlyStatus
    {
        NotReadOnly = 0,
        ReadOnly = 1
    }
}
