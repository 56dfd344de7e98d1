/*
 * Wages group payroll category with a Clone that returns this interface type.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIWagesGroupPayrollCategory : ISAPIPayrollCategoryBase, IWagesGroupPayrollCategory
    {
        ISAPIWagesGroupPayrollCategory Clone();
    }
}
