/*
 * Links an employment classification to a pay run's employee filter by their ids.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IPayRunEmployeeClassification : IBusinessObject
    {
        int EmploymentClassificationId { get; set; }
        int ProcessPayrollEmployeeFilterId { get; set; }
    }
}
