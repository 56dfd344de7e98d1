/*
 * Receive refund event that exposes only an optional reversed refund event id.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IReceiveRefundEvent
    {
        int? ReversedReceiveRefundEventId { get; }
    }
}
