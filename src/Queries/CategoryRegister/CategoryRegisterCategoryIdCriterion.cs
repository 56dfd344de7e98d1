using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.CategoryRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.CategoryRegister
{
    /// <summary>
    /// Category Register Category Id Criterion
    /// <remarks>
    /// This criterion will filter the results of a LINQ query by the 
    /// given Category id. This will enable the query to return the 
    /// category register for a particular category.
    /// </remarks>
    /// </summary>
    public class CategoryRegisterCategoryIdCriterion: InvocationCriterion<Entities.CategoryRegister>, ICategoryRegisterCriterion
    {
        /// <summary>
        /// Category Register Category Id Criterion Constructor.
        /// </summary>
        /// <param name="categoryId"></param>
        public CategoryRegisterCategoryIdCriterion(int categoryId) { _expression = s => s.CategoryId == categoryId; }
    }
}
