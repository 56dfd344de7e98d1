/*
 * Creates inventory pool entities through the generic aggregate factory, passing the product
 * profile to the base; it registers no interface mapping of its own.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class InventoryPoolFactory : AggregateFactory<ISAPIInventoryPool, Entities.InventoryPool>, IInventoryPoolFactory
    {
        public InventoryPoolFactory(IProductProfile profile)
            : base(profile)
        {
        }
    }
}
