using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.CategoryBalance;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.CategoryBalance
{
    /// <summary>
    /// Category Balance Category Id Criterion
    /// <remarks>
    /// This criterion will filter the results of a LINQ query by the 
    /// given Category id. This will enable the query to return the 
    /// category balance for a given category.
    /// </remarks>
    /// </summary>
    public class CategoryBalanceCategoryIdCriterion: InvocationCriterion<Entities.CategoryBalance>, ICategoryBalanceCriterion
    {
        /// <summary>
        /// Category Balance Category Id Criterion Constructor.
        /// </summary>
        /// <param name="categoryId"></param>
        public CategoryBalanceCategoryIdCriterion(int categoryId) { _expression = s => s.CategoryId == categoryId; }
    }
}
