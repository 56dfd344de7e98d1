/*
 * Creates tag entities using the inherited factory logic: it registers Tag as the concrete class
 * for ITag once per type and passes the product profile to the base.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class TagFactory : AggregateFactory<ISAPITag, Tag>,
        ITagFactory
    {
        public TagFactory(IProductProfile profile)
            : base(profile)
        { }

        static TagFactory()
        {
            RegisterType(typeof(ITag), typeof(Tag));
        }
    }
}
