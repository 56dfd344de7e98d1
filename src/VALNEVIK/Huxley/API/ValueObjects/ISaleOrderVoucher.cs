/*
 * Sale order data: date, card, address, currency, terms, status, and cached local and foreign
 * amounts and tax, together with the lines and property dictionaries. Most members are settable;
 * derived ones such as DueDate, DiscountDate, DiscountAmount, InclusiveAmount and IsForeignSale
 * are get-only.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface ISaleOrderVoucher
    {
        DateTime DateOccurred { get; set; }
        string Description { get; set; }
        string Memo { get; set; }
        int? CategoryId { get; set; }
        /// <summary>
        /// The cached totals are stored in pairs, one in local currency and one in foreign
        /// currency, and the same holds for allocated amounts and tax.
        /// </summary>
        decimal CachedAmount { get; set; }
        decimal CachedAmountForeign { get; set; }
        int? CardId { get; set; }
        string Address { get; set; }
        int? DeliveryIntention { get; set; }
        int DeliveryAction { get; set; }
        /// <summary>
        /// The currency id and code go together with the foreign amounts; IsForeignSale can only be
        /// read, not set.
        /// </summary>
        int? ForeignCurrencyId { get; set; }
        string ForeignCurrencyCode { get; set; }
        string ReferenceForCard { get; set; }
        int? SalesPersonId { get; set; }
        string Comment { get; set; }
        int? ShippingMethodId { get; set; }
        Nullable<DateTime> PromisedDate { get; set; }
        int? ReferralSourceId { get; set; }
        int? TermsId { get; set; }
        decimal AllocatedAmount { get; set; }
        decimal AllocatedAmountForeign { get; set; }
        int? OriginatingQuoteId { get; set; }
        int Status { get; set; }
        int? SourceTemplateId { get; set; }
        decimal CachedTaxAmount { get; set; }
        decimal CachedTaxAmountForeign { get; set; }
        int? BackOrderedSaleEventId { get; set; }
        /// <summary>
        /// The exchange rate is nullable, so a sale may carry no rate.
        /// </summary>
        decimal? CurrencyExchangeRate { get; set; }
        int? ActivitySlipTransactionId { get; set; }
        bool IsForeignSale { get; }
        /// <summary>
        /// Two get-only, string-keyed views of the properties: a tracking dictionary and a plain
        /// dictionary.
        /// </summary>
        IEntityTrackingDictionary<string, PropertyObject> PropertiesTrackingDictionary { get; }
        IMutableAmount InclusiveAmount { get; }
        decimal? AmountForeign { get; }
        IDictionary<string, PropertyObject> Properties { get; }
        Guid? LifecycleUID { get; set; }
        string EventId { get; set; }
        DateTime DiscountDate { get; }
        IAmount DiscountAmount { get; }
        DateTime DueDate { get; }
        int? BackOrderedEventId { get; set; }
        ITerm CreditTerms { get; }
        /// <summary>
        /// The intended document action is settable, while the performed action is read-only.
        /// </summary>
        DocumentAction DocumentActionIntended { get; set; }
        DocumentAction DocumentActionPerformed { get; }
        decimal EffectiveTaxAmountForeign { get; }
        IList<ISaleOrderLineBase> Lines { get; }
    }
}
