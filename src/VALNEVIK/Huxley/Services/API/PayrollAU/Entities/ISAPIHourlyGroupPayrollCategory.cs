/*
 * Hourly group payroll category with a Clone returning its own type.
 */
namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIHourlyGroupPayrollCategory : ISAPIPayrollCategoryBase
    {
        ISAPIHourlyGroupPayrollCategory Clone();
    }
}
