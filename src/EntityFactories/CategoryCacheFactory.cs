/*
 * Creates category cache entities keyed by category and registers the public cache interface once.
 * Duplication is overridden but forwards unchanged to the base aggregate factory.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CategoryCacheFactory : AggregateFactory<ISAPICategoryCache, CategoryCache>, ICategoryCacheFactory
	{
		static CategoryCacheFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.ICategoryCache), typeof(CategoryCache));
		}

		#region Constructor

		public CategoryCacheFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor

        /// <summary>
        /// Builds the cache with its category identifier set at construction, the only key this
        /// method takes.
        /// </summary>
        public ISAPICategoryCache GetNewItem(int categoryId)
        {
            return new CategoryCache(categoryId);
        }

        /// <summary>
        /// Forwards straight to AggregateFactory.DuplicateItem; copying for caches can be changed
        /// in this override.
        /// </summary>
        public override ISAPICategoryCache DuplicateItem(ISAPICategoryCache original)
        {
            return base.DuplicateItem(original);
        }
	}
}
