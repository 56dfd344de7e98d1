using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    /// <summary>
    /// A bank deposit line kind that adds no members to the ISAPI bank deposit line.
    /// </summary>
    public interface ICashReceiptEventBankDepositFromSaleLine : ISAPICashReceiptEventBankDepositLine
    {
    }
}
