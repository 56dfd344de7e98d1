/*
 * Pay refund event adding a nullable id of a reversed pay refund event, a nullable refund source
 * and its list of refund-for-sale lines.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIPayRefundEvent : ISAPIBaseTransferEvent
    {
        int? ReversedPayRefundEventId { get; set; }

        TransactionSourceOption? RefundSource { get; set; }

        IList<IPayRefundForSaleEventLine> Lines { get; }
    }
}
