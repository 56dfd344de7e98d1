/*
 * Repository for shipping methods that adds nothing to the generic Repository; its constructor is
 * protected, so only a derived class can create one.
 */
#region

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class ShippingMethodRepository : Repository<ISAPIShippingMethod>, IShippingMethodRepository
    {
        protected ShippingMethodRepository(IProductProfile profile) : base(profile)
        {
        }
    }
}
