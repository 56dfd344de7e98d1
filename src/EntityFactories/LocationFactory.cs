/*
 * Creates location entities and registers the location interface against its concrete class. Its
 * GetNewItem builds the location itself and attaches a new address to it.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class LocationFactory : AggregateFactory<ISAPILocation, Entities.Location>, IAggregateFactory<ISAPILocation>
    {
        public LocationFactory(IProductProfile profile)
            : base(profile)
        {
        }

        static LocationFactory()
        {
            RegisterType(typeof(ILocation), typeof(Entities.Location));
        }

        public override ISAPILocation GetNewItem()
        {
            // It bypasses the base GetNewItem and constructs the entity directly, so every new
            // location returned here already has an address object to fill in.
            var retval = new Entities.Location();
            var address = new Entities.Address();
            retval.Address = address;
            return retval;
        }
    }
}
