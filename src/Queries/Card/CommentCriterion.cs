/*
 * Matches a card when any of its customer selling details or any of its supplier buying details
 * has a CommentId equal to id.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    public class CommentCriterion : InvocationCriterion<Entities.Card>, Services.API.Queries.Card.ICardCriterion
    {
        public CommentCriterion(int? id)
        {
            // One matching entry in either collection is enough to include the card.
            _expression =
                c => 
                    c.CustomerSellingDetails.Any(csd => csd.CommentId == id) ||
                    c.SupplierBuyingDetails.Any(sbd => sbd.CommentId == id);
        }
    }
}
