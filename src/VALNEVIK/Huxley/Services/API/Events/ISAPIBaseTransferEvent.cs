/*
 * Common contract of the cash payment and cash receipt events. It adds an allocated amount behind
 * a getter and optional account and card ids.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIBaseTransferEvent : ISAPIBusinessEvent, IBaseTransferEventBase
    {
        IMutableAmount AllocatedAmount { get; }

        int? AccountId { get; set; }

        int? CardId { get; set; }
    }
}
