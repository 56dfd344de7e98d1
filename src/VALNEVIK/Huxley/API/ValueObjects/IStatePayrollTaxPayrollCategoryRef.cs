/*
 * Payroll category reference typed by StatePayrollTaxPayrollCategoryType; it adds no members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IStatePayrollTaxPayrollCategoryRef : IPayrollCategoryRef<StatePayrollTaxPayrollCategoryType>
    {
    }
}
