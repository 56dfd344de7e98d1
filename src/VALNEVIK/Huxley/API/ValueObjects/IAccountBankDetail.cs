/*
 * Settable bank details of an account: trading name, banking details and bank file options such as
 * bank code, direct entry user id and a self-balancing transaction.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IAccountBankDetail
    {
        string CompanyTradingName { get; set; }
        IBankingDetails BankDetails { get; set; }
        bool CreateBankFile { get; set; }
        string BankCode { get; set; }
        string DirectEntryUserId { get; set; }
        bool IncludeSelfBalancingTransaction { get; set; }
        BankAccountType BankAccountType { get; set; }
    }
}
