using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of wages payroll categories.
    /// </summary>
    public interface IWagesPayrollCategoryManager : IPayrollCategoryManager<ISAPIWagesPayrollCategory>
    {
    }
}
