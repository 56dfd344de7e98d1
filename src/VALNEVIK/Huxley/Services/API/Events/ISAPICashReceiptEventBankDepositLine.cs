namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPICashReceiptEventBankDepositLine : ISAPICashReceiptEventLineBase
    {
    }
}
