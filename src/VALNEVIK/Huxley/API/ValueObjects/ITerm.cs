using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.ValueObjects;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// Credit terms: when the balance is due, and the early payment discount and late charge.
    /// </summary>
    public interface ITerm : IValueObject
    {
        TermsPaymentType PaymentType { get; set; }
        int NumberOfDaysForDiscount { get; set; }
        int NumberOfDaysForBalanceDue { get; set; }
        double DiscountForEarlyPayment { get; set; }
        double ChargeForLatePayment { get; set; }
    }
}
