/*
 * Joins the shared cash receipt line base with the public bank deposit line contract.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPICashReceiptEventBankDepositLine : ISAPICashReceiptEventLineBase, ICashReceiptEventBankDepositLine
    {
    }
}
