/*
 * Payment method id and notes, inherited by the bank and card payment details.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IPaymentDetails
    {
        int PaymentMethodId { get; set; }
        string Notes { get; set; }
    }
}
