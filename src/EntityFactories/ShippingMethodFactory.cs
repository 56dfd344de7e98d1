/*
 * Creates shipping method entities through the inherited AggregateFactory logic. Its only added
 * behaviour is a static constructor that registers ShippingMethod as the concrete class for
 * IShippingMethod, while the instance constructor passes the product profile to the base.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Services.API.Entities;


namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class ShippingMethodFactory : AggregateFactory<ISAPIShippingMethod, ShippingMethod>,
        IShippingMethodFactory
    {
        public ShippingMethodFactory(IProductProfile profile)
            : base(profile)
        { }

        static ShippingMethodFactory()
        {
            RegisterType(typeof(IShippingMethod), typeof(ShippingMethod));
        }
    }
}
