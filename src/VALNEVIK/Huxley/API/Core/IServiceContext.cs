using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The host's context for a company file: how it is served and the host's version and
    /// application licence.
    /// </summary>
    public interface IServiceContext : ICloudContext
    {
        TierMode Mode { get; }
        string HuxleyVersion { get; set; }
        string ApplicationLicenceXml { get; set; }

        /// <summary>A key that tells cached data of this context apart from other contexts'.</summary>
        string GetCacheKey();
    }
}
