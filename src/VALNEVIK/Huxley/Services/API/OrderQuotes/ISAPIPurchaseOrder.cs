/*
 * Purchase order aggregate combining voucher, order voucher, transfer event base and business
 * document contracts, typed to its line base, with settable card, date, address, comment, shipping
 * and reference fields.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPIPurchaseOrder : IAggregateRoot, IVoucher, IOrderVoucher, IBaseTransferEventBase, IPurchaseOrder, IVoucher<IPurchaseOrderLineBase>, IBusinessDocument
    {
        IList<IPurchaseOrderLineBase> Lines { get; }

        IDictionary<string, PropertyObject> Properties { get; }

        /// <summary>
        /// Nullable, so an order can exist without a card id.
        /// </summary>
        int? CardId { get; set; }

        /// <summary>
        /// Not nullable, unlike the id members, so it cannot be set to null.
        /// </summary>
        DateTime DateOccurred { get; set; }

        string Address { get; set; }

        string Comment { get; set; }

        int? ShippingMethodId { get; set; }

        string ReferenceForCard { get; set; }

        /// <summary>
        /// Nullable bool, so it may be left unset as well as true or false.
        /// </summary>
        bool? TaxablePaymentsReporting { get; set; }
    }
}
