/*
 * Pay is 0 and the default; PayPeriod is 1.
 */
namespace VALNEVIK.Huxley.API.Enums.Payroll
{
    public enum PayrollLimitBasisPeriod
    {
        Pay,
        PayPeriod,
    }
}
