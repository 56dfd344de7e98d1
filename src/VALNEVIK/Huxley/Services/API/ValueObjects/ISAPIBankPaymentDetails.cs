/*
 * Bank payment details as a domain object cloneable to its own type, with settable account name,
 * account number, bank number and cheque number, all strings.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPIBankPaymentDetails : ICloneable<ISAPIBankPaymentDetails>, IDomainObject, IBankPaymentDetails
    {
        string AccountName { get; set; }
        string AccountNumber { get; set; }
        string BankNumber { get; set; }
        string ChequeNumber { get; set; }
    }
}
