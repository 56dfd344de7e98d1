namespace VALNEVIK.Huxley.API.Configuration
{
    /// <summary>
    /// AU, Australia and Australasia name the same region.
    /// </summary>
    public enum ComplianceRegion
    {
        None = 0,
        Australasia = 1,
        AU = Australasia,
        Australia = Australasia,
        NZ = 2
    }
}
