namespace VALNEVIK.Huxley.API.Configuration
{
    /// <summary>
    /// The product edition a company file or licence is for: its region, product and level.
    /// </summary>
    public interface IProductProfile
    {
        ComplianceRegion ComplianceRegion { get; }
        ProductCode ProductCode { get; }
        ProductLevel Level { get; }
    }
}
