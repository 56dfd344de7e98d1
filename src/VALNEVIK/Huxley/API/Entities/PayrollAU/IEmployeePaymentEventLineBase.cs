/*
 * Base for employee payment event lines: a type code and the id of the owning event, plus a facet
 * payroll category id and type that can only be read.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentEventLineBase : IBusinessObject
    {
        int Type { get; set; }
        int EmployeePaymentEventId { get; set; }
        int FacetPayrollCategoryId { get; }
        PayrollCategoryType FacetPayrollCategoryType { get; }
    }
}
