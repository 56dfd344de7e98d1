/*
 * Declares the generic contract that the after-tax deduction, before-tax deduction and expense
 * superannuation category repositories extend; the entity type must be an aggregate root.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface ISuperannuationPayrollCategoryRepository<TISAPI> : IRepository<TISAPI>
		where TISAPI : IAggregateRoot
	{
		/// <summary>
		/// These factories return new reference objects naming payroll categories used as a
		/// calculation basis, a limit or an exemption.
		/// </summary>
		ISuperannuationCalculationBasisPayrollCategoryRef GetNewSuperannuationCalculationBasisPayrollCategoryRef();
		ISuperannuationLimitPayrollCategoryRef GetNewSuperannuationLimitPayrollCategoryRef();
		ISuperannuationExemptPayrollCategoryRef GetNewSuperannuationExemptPayrollCategoryRef();
		ISuperannuationPayrollCategory GetSuperannuationPayrollCategoryByName(IDataSession dataSession, string superPayrollCategoryName);
		IEnumerable<ISuperannuationExemptPayrollCategorySummary> GetAllAllowableExemptions(IDataSession dataSession);
		/// <summary>
		/// Unlike the other lookups, this returns items of the concrete entity type, matched on the
		/// exemption reference.
		/// </summary>
		IEnumerable<TISAPI> GetSuperByExemptionWages(IDataSession dataSession, ISuperannuationExemptPayrollCategoryRef exemptRef);
	}
}
