/*
 * Payroll category reference typed by the general PayrollCategoryType; it adds no members.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IBasicPayrollCategoryRef : IPayrollCategoryRef<PayrollCategoryType>
    {
    }
}
