/*
 * The common voucher shape: discount and effective tax amounts, discount and due dates, credit
 * terms, a nullable source template id, and the intended versus performed document action.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.Validation;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IVoucher : IShipping, ITransferEvent
    {
        IAmount DiscountAmount { get; }
        IAmount EffectiveTaxAmount { get; }
        DocumentAction DocumentActionPerformed { get; }
        ITerm CreditTerms { get; }
        DocumentAction DocumentActionIntended { get; set; }
        decimal EffectiveTaxAmountForeign { get; }
        int? SourceTemplateId { get; set; }
        DateTime DiscountDate { get; }
        DateTime DueDate { get; }
        /// <summary>
        /// DocumentActionPerformed has no setter, so this method is how the interface lets the
        /// performed action change.
        /// </summary>
        void UpdateActionPerformed(DocumentAction documentActionPerformed);
    }
}
