/*
 * Matches a card whose customer selling or supplier buying details reference the given tax code
 * id, as either TaxCodeId or FreightTaxCodeId.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    public class TaxCodeCriterion : InvocationCriterion<Entities.Card>, Services.API.Queries.Card.ICardCriterion
    {
        public TaxCodeCriterion(int? id)
        {
            // Four fields are checked, and a hit on any one, such as only a supplier's freight tax
            // code, includes the card.
            _expression =
                c =>
                c.CustomerSellingDetails.Any(csd => csd.TaxCodeId == id || csd.FreightTaxCodeId == id) ||
                c.SupplierBuyingDetails.Any(sbd => sbd.TaxCodeId == id || sbd.FreightTaxCodeId == id);
        }
    }
}
