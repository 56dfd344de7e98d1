/*
 * Cash receipt event that joins the transfer event and cash receipt contracts. It carries its
 * lines, the payment banking details, an optional id of a reversed cash receipt and the amount
 * paid so far behind a getter.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPICashReceiptEvent : ISAPIBaseTransferEvent, ICashReceiptEvent
    {
        /// <summary>
        /// Getter only, so lines are added to or removed from this list rather than swapped for
        /// another list.
        /// </summary>
        IList<ICashReceiptEventLineBase> Lines { get; }

        IPaymentDetails PaymentBankingDetails { get; set; }

        int? ReversedCashReceiptEventId { get; set; }

        IMutableAmount PaidToDate { get; }
    }
}
