/*
 * Settle purchase return event whose only added member is its list of settle line base contracts.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPISettlePurchaseReturnEvent : ISAPIBaseTransferEvent
    {
        IList<ISettlePurchaseReturnEventLineBase> Lines { get; }
    }
}
