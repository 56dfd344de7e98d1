/*
 * A pay run's employee filter; the enums it uses each hold one value, All or AllStatus.
 */
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IProcessPayrollEmployeeFilter
    {
        ProcessPayrollEmploymentType Basis { get; set; }
        ProcessPayrollEmploymentStatus Status { get; set; }
    }
}
