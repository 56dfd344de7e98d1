/*
 * Matches cards whose payment details name the given payment method id.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    public class PaymentMethodCriterion : InvocationCriterion<Entities.Card>, Services.API.Queries.Card.ICardCriterion
    {
        public PaymentMethodCriterion(int? id)
        {
            // The null test comes first, so a card without PaymentDetails yields false instead of
            // being dereferenced.
            _expression =
                c => c.PaymentDetails != null && c.PaymentDetails.PaymentMethodId == id;
        }
    }
}
