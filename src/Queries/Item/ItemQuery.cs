/*
 * Query type over items, their ISAPIItem interface and item criteria, with only a parameterless
 * constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries.Item;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Item
{
    public class ItemQuery : Query<Entities.Item, ISAPIItem, IItemCriterion>, IItemQuery
    {
        public ItemQuery()
        { }
    }
}
