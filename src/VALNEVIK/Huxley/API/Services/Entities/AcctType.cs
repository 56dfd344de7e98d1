using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Services.Entities
{
    /// <summary>
    /// Stored AcctType of an account, in the codes of AccountType. The profit and loss registers
    /// count Income and Depreciation (the other income accounts) as income.
    /// </summary>
    public enum AcctType
    {
        Income = (int)AccountType.Income,
        COS = (int)AccountType.CostOfSales,
        Expense = (int)AccountType.Expense,
        Depreciation = (int)AccountType.OtherIncome,
        OtherExpense = (int)AccountType.OtherExpense
    }
}
