/*
 * Creates custom list value entities through the generic aggregate factory and registers their
 * interface against the concrete class once, when the type is first used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class CustomListValueFactory : AggregateFactory<ISAPICustomListValue, Entities.CustomListValue>, ICustomListValueFactory
    {
        public CustomListValueFactory(IProductProfile profile)
            : base(profile)
        {
        }

        static CustomListValueFactory()
        {
            RegisterType(typeof(ICustomListValue), typeof(Entities.CustomListValue));
        }
    }
}
