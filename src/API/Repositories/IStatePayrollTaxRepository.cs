/*
 * Declares data access for state payroll tax records; each query takes an IDataSession, and the
 * lookups find stored records through a payroll category reference of wages, deductions or
 * superannuation.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>
	///Interface for State Payroll Tax Repository
	/// </summary>
	/// 
	public interface IStatePayrollTaxRepository : IRepository<ISAPIStatePayrollTax>
	{
		/// <summary>
		/// The three lookups take the same reference type and differ only in which taxable group
		/// the reference is matched against.
		/// </summary>
		IEnumerable<ISAPIStatePayrollTax> GetStatePayrollTaxByWages(IDataSession dataSession, IStatePayrollTaxPayrollCategoryRef taxableWages);

		IEnumerable<ISAPIStatePayrollTax> GetStatePayrollTaxByDeduction(IDataSession dataSession, IStatePayrollTaxPayrollCategoryRef taxableDeduction);

		IEnumerable<ISAPIStatePayrollTax> GetStatePayrollTaxBySuperannuation(IDataSession dataSession, IStatePayrollTaxPayrollCategoryRef taxableSuperannuation);

		IEnumerable<IStatePayrollTaxPayrollCategorySummary> GetAllAllowableTaxablePayrollCategories(IDataSession dataSession);
	}
}
