/*
 * Declares data access for wages group payroll categories, with a factory for a new system wages
 * group item.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface IWagesGroupPayrollCategoryRepository : IRepository<ISAPIWagesGroupPayrollCategory>
	{
		ISAPIWagesGroupPayrollCategory GetNewSystemWagesGroupWages();
	}
}
