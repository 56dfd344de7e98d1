/*
 * Creates custom field entities through the generic aggregate factory, which is handed the product
 * profile, and registers the custom field interface against its concrete class.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class CustomFieldFactory : AggregateFactory<ISAPICustomField, Entities.CustomField>, ICustomFieldFactory
    {
        public CustomFieldFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// A static constructor runs once, before the type is first used, so the mapping exists
        /// before any instance of this factory is built.
        /// </summary>
        static CustomFieldFactory()
        {
            RegisterType(typeof(ICustomField), typeof(Entities.CustomField));
        }
    }
}
