/*
 * Creates payment method entities through the generic aggregate factory and registers the core
 * payment method interface against its concrete class once, before first use.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;
using ISAPIPaymentMethod = VALNEVIK.Huxley.Services.API.Entities.ISAPIPaymentMethod;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PaymentMethodFactory : AggregateFactory<ISAPIPaymentMethod, Entities.PaymentMethod>, IPaymentMethodFactory
    {
        public PaymentMethodFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// ISAPIPaymentMethod is aliased to the services-layer interface, while IPaymentMethod
        /// below is the core interface being mapped.
        /// </summary>
        static PaymentMethodFactory()
        {
            RegisterType(typeof(IPaymentMethod), typeof(Entities.PaymentMethod));
        }
    }
}
