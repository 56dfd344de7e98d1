using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.CategoryBalance;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.CategoryBalance
{
    /// <summary>
    /// CategoryBalanceQuery specification.
    /// <remarks>
    /// A query performed on a category results in a category's balance information.
    /// </remarks>
    /// </summary>
    public class CategoryBalanceQuery : Query<Entities.CategoryBalance, ISAPICategoryBalance, ICategoryBalanceCriterion>, ICategoryBalanceQuery
    {
        /// <summary>
        /// Category balance query constructor.
        /// </summary>
        public CategoryBalanceQuery() {}

        /// <summary>
        /// This constructor will clone the original query.
        /// </summary>
        /// <param name="query"></param>
        public CategoryBalanceQuery(CategoryBalanceQuery query) : base(query) {}

       
    }
}
