/*
 * A read-only business event contract for a cash receipt, exposing the performed DocumentAction,
 * the effective tax, a mutable paid-to-date amount and an optional reversed receipt event id.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashReceiptEvent : IBusinessEventBase
    {
        DocumentAction DocumentActionPerformed { get; }
        IAmount EffectiveTaxAmount { get; }
        IMutableAmount PaidToDate { get; }
        int? ReversedCashReceiptEventId { get; }
    }
}
