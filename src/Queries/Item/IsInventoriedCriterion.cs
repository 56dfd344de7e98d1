/*
 * Parameterless criterion that matches only items whose IsInventoried flag equals true.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.Item;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Item
{
    public class IsInventoriedCriterion : InvocationCriterion<Entities.Item>, IItemCriterion
    {
        public IsInventoriedCriterion()
        {
            _expression = c => c.IsInventoried == true;
        }
    }
}
