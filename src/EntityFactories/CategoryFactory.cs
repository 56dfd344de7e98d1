/*
 * Creates Category aggregates for the given product profile, leaving construction to the generic
 * base factory.
 */
namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Entities;

    /// <summary>
    /// Factory to create the <see cref="ICategory"/> entity.
    /// </summary>
    internal class CategoryFactory : AggregateFactory<ISAPICategory, Category>, ICategoryFactory
    {
        public CategoryFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Runs once before the class is first used and registers Category as the concrete type for
        /// ICategory with AggregateFactoryBase.
        /// </summary>
        static CategoryFactory()
        {
            AggregateFactoryBase.RegisterType(typeof(ICategory), typeof(Category));
        }
    }
}
