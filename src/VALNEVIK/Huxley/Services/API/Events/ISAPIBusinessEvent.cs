/*
 * Service-layer business event root, an aggregate root. It carries an event id, the date it
 * occurred, named properties, and optional source template, unique id, online payment method,
 * category, foreign currency code and memo.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIBusinessEvent : IAggregateRoot, IBusinessEventBase
    {
        string EventId { get; set; }

        DateTime DateOccurred { get; set; }

        /// <summary>
        /// Getter only, so callers add to or change this dictionary in place rather than replace
        /// it.
        /// </summary>
        IDictionary<string, PropertyObject> Properties { get; }

        int? SourceTemplateId { get; set; }

        Guid? UID { get; set; }

        int? OnlinePaymentMethod { get; set; }

        string ForeignCurrencyCode { get; set; }

        int? CategoryId { get; set; }

        string Memo { get; set; }
    }
}
