/*
 * PayPeriod is the only value, so it is also the default.
 */
namespace VALNEVIK.Huxley.API.Enums.Payroll
{
    public enum ExpenseCalculationBasisPeriod
    {
        PayPeriod,
    }
}
