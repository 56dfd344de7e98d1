/*
 * Members shared by every employee payroll details line interface that extends it: type code,
 * owning details id and amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePayrollDetailsLineBase : IBusinessObject
    {
        int Type { get; set; }
        int EmployeePayrollDetailsId { get; set; }
        /// <summary>
        /// Nullable, so a line may hold no amount at all.
        /// </summary>
        decimal? Amount { get; set; }
    }
}
