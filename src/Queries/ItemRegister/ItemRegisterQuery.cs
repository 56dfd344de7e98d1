using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.ItemRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.ItemRegister
{
    /// <summary>
    /// ItemRegisterQuery specification.
    /// <remarks>
    /// A query performed on a Item register results in Item register transactions.
    ///
    /// The ItemRegisterQuery is scoped to return Item Registers.  Additional criteria can be added and other interfaces includes within
    /// the Query object to return types of data.
    /// </remarks>
    /// </summary>
    public class ItemRegisterQuery : Query<Entities.ItemRegister, ISAPIItemRegister, IItemRegisterCriterion>, IItemRegisterQuery
    {
        /// <summary>
        /// ItemRegister query constructor.
        /// </summary>
        public ItemRegisterQuery() {}

        /// <summary>
        /// This constructor will clone the original query.
        /// </summary>
        /// <param name="query"></param>
        public ItemRegisterQuery(ItemRegisterQuery query) : base(query) {}

       
    }
}
