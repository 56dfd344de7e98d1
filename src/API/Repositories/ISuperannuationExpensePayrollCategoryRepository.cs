/*
 * Declares data access for superannuation expense categories, extending the generic superannuation
 * category contract with reference checks and a guarantee-type filter.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface ISuperannuationExpensePayrollCategoryRepository : ISuperannuationPayrollCategoryRepository<ISAPISuperannuationExpensePayrollCategory>
	{
		/// <summary>
		/// The checks report whether any expense category refers to the given payroll category id,
		/// all through a data session.
		/// </summary>
		bool HasReferenceToDeductionPayrollCategory(IDataSession session, int deductionPayrollCategoryId);
		bool HasReferenceToHourlyWagesPayrollCategory(IDataSession session, int hourlyPayrollCategoryId);
		bool HasReferenceToSalaryWagesPayrollCategory(IDataSession session, int salaryPayrollCategoryId);
		bool HasReferenceToSuperannuationPayrollCategory(IDataSession session, int superannuationPayrollCategoryId);
		/// <summary>
		/// Same check for a general ledger account id rather than a payroll category.
		/// </summary>
		bool IsAccountReferenced(IDataSession dataSession, int accountId);

		/// <summary>
		///     Retrieve all SuperannuationExpensePayrollCategories whose GuaranteeType is 'SuperannuationGuarantee'.
		/// </summary>
		/// <param name="session"></param>
		/// <returns></returns>
		IEnumerable<ISuperannuationExpensePayrollCategory> GetSuperannuationGuaranteeCategories(IDataSession session);
	}
}
