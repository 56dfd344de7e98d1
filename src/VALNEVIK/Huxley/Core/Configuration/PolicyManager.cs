using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Core.Configuration
{
    /// <summary>
    /// Chooses the business rule validation policy for a product profile.
    /// </summary>
    public class PolicyManager
    {
        public IBRVPolicy GetBRVPolicy(IProductProfile productProfile)
        {
            return new BRVPolicy(productProfile.ComplianceRegion, productProfile.ProductCode);
        }
    }
}
