/*
 * Expense calculation basis enum; its only named value, CalculationCategory, is zero.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public enum ExpenseCalculationBasis
    {
        CalculationCategory,
    }
}
