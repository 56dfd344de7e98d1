/*
 * User-defined entitlement line of payroll details, built on the line base.
 */
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePayrollDetailsUserDefinedEntitlementLine : ISAPIEmployeePayrollDetailsLineBase
    {
    }
}
