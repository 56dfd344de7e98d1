/*
 * Creates price level entities through the generic aggregate factory and registers the price level
 * interface against its concrete class once, before the type is first used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PriceLevelFactory : AggregateFactory<ISAPIPriceLevel, Entities.PriceLevel>, IPriceLevelFactory
    {
        public PriceLevelFactory(IProductProfile profile)
            : base(profile)
        {
        }

        static PriceLevelFactory()
        {
            RegisterType(typeof(IPriceLevel), typeof(Entities.PriceLevel));
        }
    }
}
