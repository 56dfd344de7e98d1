/*
 * Account classifications: None is 0, and Asset through Memo take values 1 to 10 in declared
 * order.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum AccountType
    {
        None = 0,
        Asset,
        Liability,
        Equity,
        Income,
        CostOfSales,
        Expense,
        OtherIncome,
        OtherExpense,
        Heading,
        Memo
    }
}
