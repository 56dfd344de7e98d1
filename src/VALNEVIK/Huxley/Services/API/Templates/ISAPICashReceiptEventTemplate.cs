/*
 * Cash receipt event template adding a get-only line list, settable payment banking details and an
 * optional account id to the transfer template contract.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPICashReceiptEventTemplate : ISAPIBaseTransferEventTemplate
    {
        IList<ICashReceiptEventLineTemplateBase> Lines { get; }

        IPaymentDetails PaymentBankingDetails { get; set; }

        int? AccountId { get; set; }
    }
}
