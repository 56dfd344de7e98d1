/*
 * Matches received payments whose payment details carry a given payment method id, stored as the
 * InvocationCriterion base expression.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class ReceivePaymentPaymentMethodIdCriterion : InvocationCriterion<ReceivePaymentEvent>, IReceivePaymentEventCriterion
    {
        public ReceivePaymentPaymentMethodIdCriterion(int id)
        {
            // The null check comes first, so a payment without payment details evaluates to false
            // instead of reading PaymentMethodId from null.
            _expression = c => c.PaymentDetails != null && c.PaymentDetails.PaymentMethodId == id;
        }
    }
}
