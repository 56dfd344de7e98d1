/*
 * Receive refund event adding its list of refund-for-purchase lines and a nullable id of a
 * reversed receive refund event.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIReceiveRefundEvent : ISAPIBaseTransferEvent, IReceiveRefundEvent
    {
        IList<IReceiveRefundForPurchaseEventLine> Lines { get; }

        int? ReversedReceiveRefundEventId { get; set; }
    }
}
