/*
 * Receive-payment-to-sale-order line; it adds nothing to the receive payment line base.
 */
namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIReceivePaymentToSaleOrderLine : ISAPIReceivePaymentEventLineBase
    {
    }
}
