/*
 * A sale order template: shipping and transfer-event data plus a read-only amount and foreign
 * amount, credit terms, address, shipping method, the intended document action and its lines.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.Validation;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleOrderTemplate : IBusinessObject, IShipping, ITransferEvent
    {
        IAmount Amount { get; }
        decimal? AmountForeign { get; }
        int? ShippingMethodId { get; set; }
        string Address { get; set; }
        ITerm CreditTerms { get; }
        DocumentAction DocumentActionIntended { get; set; }
        /// <summary>
        /// The lines are typed by their base, so one list can mix kinds such as subtotal lines.
        /// </summary>
        IList<ISaleOrderLineTemplateBase> Lines { get; }
        bool TaxInclusiveAmounts { get; set; }
    }
}
