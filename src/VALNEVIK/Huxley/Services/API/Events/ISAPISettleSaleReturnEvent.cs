/*
 * Settle sale return event adding its list of lines and a nullable id of a reversed settle sale
 * return event.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPISettleSaleReturnEvent : ISAPIBaseTransferEvent
    {
        int? ReversedSettleSaleReturnEventId { get; set; }

        IList<ISettleSaleReturnEventLineBase> Lines { get; }
    }
}
