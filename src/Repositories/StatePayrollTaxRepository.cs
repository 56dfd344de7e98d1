/*
 * Finds state payroll tax records linked to a given payroll category and lists the payroll
 * categories that can be linked. The three public lookups send their work to one private query,
 * which matches both category id and category type. The listing reads the payroll category table
 * once for each of four subtypes and joins the results in a fixed group order.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class StatePayrollTaxRepository
		: Repository<ISAPIStatePayrollTax>
		, IStatePayrollTaxRepository
	{
		internal StatePayrollTaxRepository(IProductProfile profile) : base(profile)
		{
		}

		/// <summary>
		/// The wage, deduction and superannuation lookups have identical bodies. The type carried
		/// inside the reference, not the method chosen, decides which links match.
		/// </summary>
		public IEnumerable<ISAPIStatePayrollTax> GetStatePayrollTaxByWages(IDataSession dataSession, IStatePayrollTaxPayrollCategoryRef taxableWages)
		{
			return GetStatePayrollTaxList(dataSession, taxableWages);
		}

		public IEnumerable<ISAPIStatePayrollTax> GetStatePayrollTaxByDeduction(IDataSession dataSession, IStatePayrollTaxPayrollCategoryRef taxableDeduction)
		{
			return GetStatePayrollTaxList(dataSession, taxableDeduction);
		}

		public IEnumerable<ISAPIStatePayrollTax> GetStatePayrollTaxBySuperannuation(IDataSession dataSession, IStatePayrollTaxPayrollCategoryRef taxableSuperannuation)
		{
			return GetStatePayrollTaxList(dataSession, taxableSuperannuation);
		}

		private IEnumerable<ISAPIStatePayrollTax> GetStatePayrollTaxList(IDataSession dataSession, IStatePayrollTaxPayrollCategoryRef payrollCategoryRef)
		{
			// The data session must really be an IUnitOfWork; if it is not, this cast throws
			// InvalidCastException.
			var unitOfWork = (IUnitOfWork)dataSession;
			// The enum is turned into an int once, outside the query, and compared with the
			// integer PayrollCategoryType of each link.
			var payrollCategoryType = (int)payrollCategoryRef.PayrollCategoryTypeEnum;
			// A tax record qualifies if any of its linked categories matches both id and type.
			// ToList runs the query right away, so the returned list is a fixed snapshot.
			return unitOfWork.GetTable<StatePayrollTax>(false)
				.Where(item => item.StatePayrollTaxPayrollCategory
					.Any(e => e.PayrollCategoryId == payrollCategoryRef.PayrollCategoryId &&
							  e.PayrollCategoryType == payrollCategoryType)).ToList();
		}

		/// <summary>
		/// The result is never null; it is an empty list when no category of the four subtypes
		/// exists.
		/// </summary>
		public IEnumerable<IStatePayrollTaxPayrollCategorySummary> GetAllAllowableTaxablePayrollCategories(IDataSession dataSession)
		{
			var allowableTaxablePayrollCategories = new List<IStatePayrollTaxPayrollCategorySummary>();

			// The first ToList materializes the projected value objects. Cast then converts them
			// to the summary interface in memory.
			var wagesSummary = ((IUnitOfWork)dataSession)
					.GetTable<PayrollCategoryBase>(false)
					.OfType<WagesPayrollCategory>()
					.Select(c => new StatePayrollTaxPayrollCategorySummaryVO(StatePayrollTaxPayrollCategoryType.Wage, c.Id, c.Description))
					.ToList()
					.Cast<IStatePayrollTaxPayrollCategorySummary>()
					.ToList();

			var superannuationSummary = ((IUnitOfWork)dataSession)
					.GetTable<PayrollCategoryBase>(false)
					.OfType<SuperannuationDeductionBeforeTaxPayrollCategory>()
					.Select(c => new StatePayrollTaxPayrollCategorySummaryVO(StatePayrollTaxPayrollCategoryType.Superannuation, c.Id, c.Description))
					.ToList()
					.Cast<IStatePayrollTaxPayrollCategorySummary>()
					.ToList();

			var superannuationExpenseSummary = ((IUnitOfWork)dataSession)
					.GetTable<PayrollCategoryBase>(false)
					.OfType<SuperannuationExpensePayrollCategory>()
					.Select(c => new StatePayrollTaxPayrollCategorySummaryVO(StatePayrollTaxPayrollCategoryType.SuperannuationExpense, c.Id, c.Description))
					.ToList()
					.Cast<IStatePayrollTaxPayrollCategorySummary>()
					.ToList();

			var deductionSummary = ((IUnitOfWork)dataSession)
					.GetTable<PayrollCategoryBase>(false)
					.OfType<DeductionPayrollCategory>()
					.Select(c => new StatePayrollTaxPayrollCategorySummaryVO(StatePayrollTaxPayrollCategoryType.Deduction, c.Id, c.Description))
					.ToList()
					.Cast<IStatePayrollTaxPayrollCategorySummary>()
					.ToList();

			// Each group is sorted by description only within itself, so a wage named Z still
			// comes before a superannuation category named A.
			allowableTaxablePayrollCategories.AddRange(wagesSummary.OrderBy(s => s.Description));
			// Before-tax superannuation and superannuation expense categories are merged first, so
			// they are sorted together as one group.
			allowableTaxablePayrollCategories.AddRange(superannuationSummary.Concat(superannuationExpenseSummary).OrderBy(s => s.Description));
			// Deductions are always added last, after the superannuation group.
			allowableTaxablePayrollCategories.AddRange(deductionSummary.OrderBy(s => s.Description));

			return allowableTaxablePayrollCategories;
		}
	}
}
