/*
 * User-defined entitlement line of employee payroll details; adds no members beyond the line base.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePayrollDetailsUserDefinedEntitlementLine : IEmployeePayrollDetailsLineBase
    {
    }
}
