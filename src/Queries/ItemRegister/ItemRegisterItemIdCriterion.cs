using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.ItemRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.ItemRegister
{
    /// <summary>
    /// Item Register Item Id Criterion
    /// <remarks>
    /// This criterion will filter the results of a LINQ query by the 
    /// given Item id. This will enable the query to return the 
    /// item register for a particular Item.
    /// </remarks>
    /// </summary>
    public class ItemRegisterItemIdCriterion : InvocationCriterion<Entities.ItemRegister>, IItemRegisterCriterion
    {
        /// <summary>
        /// Item Register Item Id Criterion Constructor.
        /// </summary>
        /// <param name="itemId"></param>
        public ItemRegisterItemIdCriterion(int itemId) { _expression = s => s.ItemId == itemId; }
    }
}
