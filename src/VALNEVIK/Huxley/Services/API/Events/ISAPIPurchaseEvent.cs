/*
 * Purchase event on the base transfer event, exposing read-only foreign purchase flag, credit
 * terms and lines, with settable header fields for intended document action, address, comment,
 * shipping method, source purchase quote and card reference.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIPurchaseEvent : ISAPIBaseTransferEvent
    {
        bool IsForeignPurchase { get; }

        ITerm CreditTerms { get; }

        /// <summary>
        /// Only a getter is declared, so lines are changed through the returned list rather than by
        /// replacing it.
        /// </summary>
        IList<IPurchaseEventLineBase> Lines { get; }

        DocumentAction DocumentActionIntended { get; set; }

        string Address { get; set; }

        string Comment { get; set; }

        int? ShippingMethodId { get; set; }

        int? SourcePurchaseQuoteId { get; set; }

        string ReferenceForCard { get; set; }
    }
}
