using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPIBankPaymentDetails : ICloneable<ISAPIBankPaymentDetails>, IDomainObject
    {
        string AccountName { get; set; }
        string AccountNumber { get; set; }
        string BankNumber { get; set; }
        string ChequeNumber { get; set; }
    }
}
