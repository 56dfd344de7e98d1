/*
 * Wages payroll category that is itself an aggregate root and carries an IsSystem flag.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIWagesPayrollCategory : IWagesPayrollCategory, IPayrollCategoryBase, IAggregateRoot
    {
        bool IsSystem { get; set; }
    }
}
