using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Core.Configuration
{
    /// <summary>
    /// The business rule validation policy of a compliance region and product.
    /// </summary>
    public class BRVPolicy : IBRVPolicy
    {
        public BRVPolicy(ComplianceRegion complianceRegion, ProductCode productCode)
        {
            ComplianceRegion = complianceRegion;
            ProductCode = productCode;
        }

        public ComplianceRegion ComplianceRegion { get; private set; }

        public ProductCode ProductCode { get; private set; }
    }
}
