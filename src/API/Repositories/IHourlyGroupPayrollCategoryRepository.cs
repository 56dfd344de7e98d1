/*
 * Declares the repository for hourly group payroll categories, adding a factory for a new system
 * hourly group wages category.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IHourlyGroupPayrollCategoryRepository : IRepository<ISAPIHourlyGroupPayrollCategory>, IRepositoryBase
    {
        ISAPIHourlyGroupPayrollCategory GetNewSystemHourlyGroupWages();
    }
}
