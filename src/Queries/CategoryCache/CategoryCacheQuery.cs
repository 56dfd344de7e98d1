using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.CategoryCache;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.CategoryCache
{
    /// <summary>
    /// CategoryCacheQuery specification.
    /// <remarks>
    /// A query performed on a category cache results in category cache transactions.
    ///
    /// The CategoryCacheQuery is scoped to return category Caches.  Additional criteria can be added and other interfaces includes within
    /// the Query object to return types of data.
    /// </remarks>
    /// </summary>
    public class CategoryCacheQuery : Query<Entities.CategoryCache, ISAPICategoryCache, ICategoryCacheCriterion>, ICategoryCacheQuery
    {
        /// <summary>
        /// Category cache query constructor.
        /// </summary>
        public CategoryCacheQuery() {}

        /// <summary>
        /// This constructor will clone the original query.
        /// </summary>
        /// <param name="query"></param>
        public CategoryCacheQuery(CategoryCacheQuery query) : base(query) {}

       
    }
}
