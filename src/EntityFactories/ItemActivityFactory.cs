/*
 * Supplies item activity entities through AggregateFactory. The only additions are a one-time
 * registration of the activity interface and forwarding the product profile to the base.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class ItemActivityFactory : AggregateFactory<ISAPIItemActivity, ItemActivity>, IItemActivityFactory
    {
        /// <summary>
        /// Runs once, before first use of the factory type.
        /// </summary>
        static ItemActivityFactory()
        {
            RegisterType(typeof(IItemActivity), typeof(ItemActivity));
        }

        public ItemActivityFactory(IProductProfile prof)
            : base(prof)
        {
        }
    }
}
