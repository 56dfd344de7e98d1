/*
 * Four members numbered 0 to 3 by declared order; reordering them changes their values.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public enum StatePayrollTaxPayrollCategoryType
    {
        Deduction,
        Superannuation,
        SuperannuationExpense,
        Wage,
    }
}
