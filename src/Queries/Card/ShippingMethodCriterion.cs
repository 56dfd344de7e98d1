/*
 * Matches a card when any of its customer selling details or supplier buying details uses the
 * given shipping method id.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    public class ShippingMethodCriterion : InvocationCriterion<Entities.Card>, Services.API.Queries.Card.ICardCriterion
    {
        public ShippingMethodCriterion(int? id)
        {
            // Either side suffices, so a card linked to the method only through supplier buying
            // details still matches.
            _expression =
                c =>
                c.CustomerSellingDetails.Any(csd => csd.ShippingMethodId == id)||
                c.SupplierBuyingDetails.Any(sbd => sbd.ShippingMethodId == id);
        }
    }
}
