/*
 * Matches items whose ItemNumber equals the given string through Equals, so the whole number must
 * match, not just a prefix.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.Item;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Item
{
    public class ItemNumberCriterion : InvocationCriterion<Entities.Item>, IItemCriterion
    {
        public ItemNumberCriterion(string itemNumber)
        {
            _expression = c => c.ItemNumber.Equals(itemNumber);
        }
    }
}
