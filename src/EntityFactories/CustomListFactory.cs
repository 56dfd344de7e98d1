/*
 * Creates custom list entities through the generic aggregate factory and registers the core custom
 * list interface against its concrete class.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;
using ICustomList = VALNEVIK.Huxley.Services.API.Entities.ISAPICustomList;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class CustomListFactory : AggregateFactory<ICustomList, Entities.CustomList>, ICustomListFactory
    {
        public CustomListFactory(IProductProfile profile)
            : base(profile)
        {
        }

        static CustomListFactory()
        {
            // The using alias makes ICustomList mean the services-layer interface, so the core
            // interface has to be named by its longer path here to register the right type.
            RegisterType(typeof(Huxley.API.Entities.ICustomList), typeof(Entities.CustomList));
        }
    }
}
