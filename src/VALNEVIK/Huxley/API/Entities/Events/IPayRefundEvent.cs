/*
 * Pay refund event: callers set the intended document action, while the performed action and the
 * reversed event id are read-only.
 */
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Entities.Events
{
    public interface IPayRefundEvent : IBusinessEventBase
    {
        DocumentAction DocumentActionIntended { get; set; }
        DocumentAction DocumentActionPerformed { get; }
        int? ReversedPayRefundEventId { get; }
    }
}
