/*
 * Parameterless criterion that matches only items whose IsSold flag equals true.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.Item;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Item
{
    public class IsSoldCriterion : InvocationCriterion<Entities.Item>, IItemCriterion
    {
        public IsSoldCriterion()
        {
            _expression = c => c.IsSold == true;
        }
    }
}
