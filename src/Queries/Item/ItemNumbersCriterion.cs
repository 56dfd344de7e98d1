/*
 * Matches items whose ItemNumber is one of the given strings. An empty sequence makes Contains
 * false for every item, so nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.Item;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Item
{
    public class ItemNumbersCriterion : InvocationCriterion<Entities.Item>, IItemCriterion
    {
        public ItemNumbersCriterion(IEnumerable<string> itemNumber)
        {
            _expression = c => itemNumber.Contains(c.ItemNumber);
        }
    }
}
