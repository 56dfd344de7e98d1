/*
 * Factory for referral source aggregates. Its static constructor pairs the IReferralSource
 * interface with the ReferralSource entity once per type, and all other behaviour comes from the
 * base AggregateFactory built with the product profile.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    class ReferralSourceFactory : AggregateFactory<ISAPIReferralSource, Entities.ReferralSource>, IReferralSourceFactory
    {
        public ReferralSourceFactory(VALNEVIK.Huxley.API.Configuration.IProductProfile profile)
        : base(profile)
        { }

        static ReferralSourceFactory()
        {
            // Register Aggregate type.
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.IReferralSource),
            typeof(Entities.ReferralSource));
        }
    }
}
