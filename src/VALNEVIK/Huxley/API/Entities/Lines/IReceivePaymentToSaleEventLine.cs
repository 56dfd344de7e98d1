/*
 * Received-payment line tied to a sale event through a non-nullable id.
 */
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IReceivePaymentToSaleEventLine : ISAPIReceivePaymentEventLineBase
    {
        int SaleEventId { get; set; }
    }
}
