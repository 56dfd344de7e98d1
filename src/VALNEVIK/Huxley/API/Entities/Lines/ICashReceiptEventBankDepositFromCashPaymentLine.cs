using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    /// <summary>
    /// A bank deposit line tied to a cash payment event id, with a nullable original event id.
    /// </summary>
    public interface ICashReceiptEventBankDepositFromCashPaymentLine : ISAPICashReceiptEventBankDepositLine
    {
        int? OriginalEventId { get; set; }
        int CashPaymentEventId { get; set; }
    }
}
