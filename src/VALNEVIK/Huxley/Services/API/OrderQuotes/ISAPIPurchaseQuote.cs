/*
 * Purchase quote aggregate joining voucher, transfer event base, public quote and business
 * document contracts, exposing its lines and a string-keyed property map read-only, with settable
 * address, comment, nullable shipping method id and card reference.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPIPurchaseQuote : IAggregateRoot, IVoucher, IBaseTransferEventBase, IPurchaseQuote, IVoucher<IPurchaseQuoteLineBase>, IBusinessDocument
    {
        IList<IPurchaseQuoteLineBase> Lines { get; }

        IDictionary<string, PropertyObject> Properties { get; }

        string Address { get; set; }

        string Comment { get; set; }

        int? ShippingMethodId { get; set; }

        string ReferenceForCard { get; set; }
    }
}
