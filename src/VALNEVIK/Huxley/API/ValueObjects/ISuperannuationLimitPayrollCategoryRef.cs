/*
 * Payroll category reference typed by SuperLimitPayrollCategoryType; it adds no members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface ISuperannuationLimitPayrollCategoryRef : IPayrollCategoryRef<SuperLimitPayrollCategoryType>
    {
    }
}
