/*
 * What the processors read from a customer: its payment details and its selling details.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Processors
{
    public interface ICustomer
    {
        IPaymentDetails PaymentDetails { get; }
        ICustomerSellingDetails SellingDetails { get; }
    }
}
