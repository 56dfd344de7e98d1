using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>
	/// Repository for tax payroll categories.
	/// </summary>
	public interface ITaxPayrollCategoryRepository : IRepository<ISAPITaxPayrollCategory>
	{
		/// <summary>
		/// Looks up a tax payroll category by its name.
		/// </summary>
		ITaxPayrollCategory GetTaxPayrollCategoryByName(IDataSession dataSession, string categoryName);

		/// <summary>
		/// Return the built-in tax payroll category. If it does not exist, will create a default payg tax category.
		/// </summary>
		/// <returns></returns>
		int DefaultPaygTaxPayrollCategory(IDataSession dataSession);

		/// <summary>
		/// Checks if an Account is referenced by any Concrete Tax Pay Payroll Categories.
		/// Note: IsReferencedByAnyTaxPayrollCategory from CompanyFile
		/// </summary>
		/// <param name="dataSession"></param>
		/// <param name="accountId"></param>
		/// <returns></returns>
		bool IsAccountReferenced(IDataSession dataSession, int accountId);
	}
}
