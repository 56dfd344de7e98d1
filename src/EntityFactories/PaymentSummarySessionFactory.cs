/*
 * Creates payment summary session entities. It registers the session interface once at type
 * initialisation and overrides item creation to return a new session from the parameterless
 * constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PaymentSummarySessionFactory : AggregateFactory<ISAPIPaymentSummarySession, PaymentSummarySession>, IPaymentSummarySessionFactory
    {
        /// <summary>
        /// Static constructors run once per process, so this pairing of interface and concrete
        /// class happens a single time, however many factories are built.
        /// </summary>
        static PaymentSummarySessionFactory()
        {
            RegisterType(typeof(IPaymentSummarySession), typeof(PaymentSummarySession));
        }

        public PaymentSummarySessionFactory(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Every call returns a new session, with no values copied from elsewhere.
        /// </summary>
        public override ISAPIPaymentSummarySession GetNewItem()
        {
            return new PaymentSummarySession();
        }

        public override ISAPIPaymentSummarySession DuplicateItem(ISAPIPaymentSummarySession original)
        {
            throw new System.NotImplementedException("static PaymentSummarySession.DuplicateItem not implemented");
        }
    }
}
