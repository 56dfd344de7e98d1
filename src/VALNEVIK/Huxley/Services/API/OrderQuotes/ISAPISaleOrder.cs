/*
 * Sale order aggregate over the public sale order contract, exposing credit terms, lines and a
 * string-keyed property map read-only, with settable fields for card, date, address, shipping,
 * referral, sales person, template, currency and originating quote.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleOrder : IAggregateRoot, ISaleOrder
    {
        ITerm CreditTerms { get; }

        IList<ISaleOrderLineBase> Lines { get; }

        IDictionary<string, PropertyObject> Properties { get; }

        int? CardId { get; set; }

        /// <summary>
        /// Not nullable, unlike the id members, so it cannot be set to null.
        /// </summary>
        DateTime DateOccurred { get; set; }

        string Address { get; set; }

        string Comment { get; set; }

        int? ShippingMethodId { get; set; }

        int? ReferralSourceId { get; set; }

        int? SalesPersonId { get; set; }

        string ReferenceForCard { get; set; }

        int? SourceTemplateId { get; set; }

        /// <summary>
        /// Settable, unlike credit terms and lines, which only declare getters.
        /// </summary>
        DocumentAction DocumentActionIntended { get; set; }

        /// <summary>
        /// A plain string; this interface sets no format or length rule on the code.
        /// </summary>
        string ForeignCurrencyCode { get; set; }

        int? OriginatingQuoteId { get; set; }
    }
}
