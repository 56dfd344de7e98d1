/*
 * Service-layer payroll employee filter that combines the payroll filter contract with cloning
 * typed as this interface.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIProcessPayrollEmployeeFilter : IProcessPayrollEmployeeFilter, ICloneable<ISAPIProcessPayrollEmployeeFilter>
    {
    }
}
