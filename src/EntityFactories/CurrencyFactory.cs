/*
 * Builds currency entities through the generic aggregate factory and registers the currency
 * interface against its concrete class, so that each new currency starts with both its manual and
 * retrieved exchange rates set to one.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class CurrencyFactory : AggregateFactory<ISAPICurrency, Entities.Currency>, ICurrencyFactory
    {
        public CurrencyFactory(IProductProfile profile)
            : base(profile)
        {
        }

        static CurrencyFactory()
        {
            RegisterType(typeof(ICurrency), typeof(Entities.Currency));
        }

        public override ISAPICurrency GetNewItem()
        {
            ISAPICurrency retval = base.GetNewItem();
            // Both rates start at one because a rate of one converts an amount to itself: 100
            // stays 100 until a real rate replaces it.
            retval.ManualExchangeRate = decimal.One;
            retval.RetrievedExchangeRate = decimal.One;

            return retval;
        }
    }
}
