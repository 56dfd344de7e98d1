namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIWagesGroupPayrollCategory : ISAPIPayrollCategoryBase
    {
        ISAPIWagesGroupPayrollCategory Clone();
    }
}
