/*
 * Creates user audit entities solely through the inherited generic factory; it registers no types
 * and adds only a constructor forwarding the product profile.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class UserAuditFactory : AggregateFactory<ISAPIUserAudit,UserAudit>, IUserAuditFactory
    {
        #region Construction

        public UserAuditFactory(IProductProfile profile)
            : base(profile)
        {
        }

        #endregion
    }
}
