/*
 * A business event contract for a cash payment, covering intended and performed document actions,
 * tax and paid-to-date amounts, an electronic-processing flag and a link to a reversed payment.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashPaymentEvent : IBusinessEventBase
    {
        DocumentAction DocumentActionIntended { get; set; }
        /// <summary>
        /// This is the only declared way to change DocumentActionPerformed, because that property
        /// has no setter.
        /// </summary>
        void UpdateActionPerformed(DocumentAction documentActionPerformed);
        DocumentAction DocumentActionPerformed { get; }
        IAmount EffectiveTaxAmount { get; }
        IMutableAmount PaidToDate { get; }
        bool? IsElectronicallyProcessed { get; }
        decimal EffectiveTaxAmountForeign { get; }
        int? ReversedCashPaymentEventId { get; }
    }
}
