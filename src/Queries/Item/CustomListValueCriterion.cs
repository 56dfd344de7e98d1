/*
 * Matches items that have any custom list value with the given id. The id is nullable and is
 * compared with == inside the lambda.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.Item;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Item
{
    public class CustomListValueCriterion : InvocationCriterion<Entities.Item>, IItemCriterion
    {
        public CustomListValueCriterion(int? id)
        {
            _expression = c => c.InventoryCustomListValue.Any(clv => clv.CustomListValueId == id);
        }
    }
}
