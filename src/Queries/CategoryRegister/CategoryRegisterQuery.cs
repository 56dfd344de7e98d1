using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.CategoryRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.CategoryRegister
{
    /// <summary>
    /// CategoryRegisterQuery specification.
    /// <remarks>
    /// A query performed on a category register results in category register transactions.
    ///
    /// The CategoryRegisterQuery is scoped to return category Registers.  Additional criteria can be added and other interfaces includes within
    /// the Query object to return types of data.
    /// </remarks>
    /// </summary>
    public class CategoryRegisterQuery : Query<Entities.CategoryRegister, ISAPICategoryRegister, ICategoryRegisterCriterion>, ICategoryRegisterQuery
    {
        /// <summary>
        /// Category register query constructor.
        /// </summary>
        public CategoryRegisterQuery() {}

        /// <summary>
        /// This constructor will clone the original query.
        /// </summary>
        /// <param name="query"></param>
        public CategoryRegisterQuery(CategoryRegisterQuery query) : base(query) {}

       
    }
}
