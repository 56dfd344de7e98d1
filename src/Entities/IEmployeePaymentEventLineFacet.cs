/*
 * Exposes a payment event line's payroll category id and category type, both read-only.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public interface IEmployeePaymentEventLineFacet
    {
        int FacetPayrollCategoryId { get; }
        PayrollCategoryType FacetPayrollCategoryType { get; }
    }
}
