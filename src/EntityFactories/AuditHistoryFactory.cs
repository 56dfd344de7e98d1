using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// A factory creating a <see cref="AuditHistory"/>.
    /// </summary>
    internal class AuditHistoryFactory : AggregateFactory<ISAPIAuditHistory, AuditHistory>, IAuditHistoryFactory
	{
        /// <summary>
        /// Initializes a new instance of the class.
        /// Associates it with information about the product.
        /// </summary>
        public AuditHistoryFactory(IProductProfile prof):base(prof)
        {
        }
    }
}
