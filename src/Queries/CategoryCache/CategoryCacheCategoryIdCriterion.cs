using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.CategoryCache;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.CategoryCache
{
    /// <summary>
    /// Category Cache Category Id Criterion
    /// <remarks>
    /// This criterion will filter the results of a LINQ query by the 
    /// given Category id. This will enable the query to return the 
    /// category cache for a given category.
    /// </remarks>
    /// </summary>
    public class CategoryCacheCategoryIdCriterion: InvocationCriterion<Entities.CategoryCache>, ICategoryCacheCriterion
    {
        /// <summary>
        /// Category Cache Category Id Criterion Constructor.
        /// </summary>
        /// <param name="categoryId"></param>
        public CategoryCacheCategoryIdCriterion(int categoryId) { _expression = s => s.CategoryId == categoryId; }
    }
}
