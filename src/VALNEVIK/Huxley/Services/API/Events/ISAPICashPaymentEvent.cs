/*
 * Cash payment event built on the transfer event contract. It carries its lines, the amount paid
 * so far and an optional id of a reversed cash payment, along with an electronic processing flag,
 * a cheque printed flag and the intended document action.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPICashPaymentEvent : ISAPIBaseTransferEvent
    {
        IMutableAmount PaidToDate { get; }

        int? ReversedCashPaymentEventId { get; set; }

        bool? IsElectronicallyProcessed { get; set; }

        /// <summary>
        /// Getter only, so lines are added to or removed from this list rather than swapped for
        /// another list.
        /// </summary>
        IList<ICashPaymentEventLineBase> Lines { get; }

        bool ChequeAlreadyPrinted { get; set; }

        DocumentAction DocumentActionIntended { get; set; }
    }
}
