/*
 * Sale event on the base transfer event, exposing read-only credit terms, lines and paid-to-date
 * amount, with settable header fields such as address, comment, shipping method, referral source,
 * sales person and source order or quote ids.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPISaleEvent : ISAPIBaseTransferEvent
    {
        ITerm CreditTerms { get; }

        /// <summary>
        /// Only a getter is declared, so lines are edited through the returned list rather than by
        /// swapping it.
        /// </summary>
        IList<ISaleEventLineBase> Lines { get; }

        /// <summary>
        /// Nullable bool, so besides true and false it can be left unset.
        /// </summary>
        bool? CanApplyBPay { get; set; }

        DocumentAction DocumentActionIntended { get; set; }

        string Address { get; set; }

        string Comment { get; set; }

        int? ShippingMethodId { get; set; }

        int? ReferralSourceId { get; set; }

        int? SalesPersonId { get; set; }

        int? SourceSaleOrderId { get; set; }

        IMutableAmount PaidToDate { get; }

        string ReferenceForCard { get; set; }

        int? SourceSaleQuoteId { get; set; }
    }
}
