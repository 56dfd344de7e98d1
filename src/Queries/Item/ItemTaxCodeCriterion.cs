/*
 * Matches an item when any of its sold-item records sells with the given tax code id, or when any
 * of its purchased-item records buys with it.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.Item;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Item
{
    public class ItemTaxCodeCriterion : InvocationCriterion<Entities.Item>, IItemCriterion
    {
        public ItemTaxCodeCriterion(int? taxCodeId)
        {
            _expression = c => c.SoldItem.Any(si => si.SellTaxCodeId == taxCodeId)
                               || c.PurchasedItem.Any(pi => pi.BuyTaxCodeId == taxCodeId);
        }
    }
}
