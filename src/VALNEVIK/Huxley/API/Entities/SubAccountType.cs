/*
 * Account sub-type codes numbered 0 to 16 without gaps, in declaration order. None is 0, which
 * also makes it the enum default. Values are explicit, so reordering members does not change
 * stored codes.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Stored in Account.SubAcctType; bank is 1 and credit card 6.
    /// </summary>
    public enum SubAccountType
    {
        None = 0,
        Bank = 1,
        AccountsReceivable = 2,
        OtherCurrentAssets = 3,
        FixedAssets = 4,
        OtherAssets = 5,
        CreditCard = 6,
        AccountsPayable = 7,
        OtherCurrentLiabilities = 8,
        LongTermLiabilities = 9,
        OtherLiabilities = 10,
        Equity = 11,
        Income = 12,
        OtherIncome = 13,
        CostOfSales = 14,
        Expense = 15,
        OtherExpense = 16
    }
}
