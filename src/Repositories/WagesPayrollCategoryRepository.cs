/*
 * Queries and creates wages payroll categories kept in the shared payroll category table. It
 * checks that exemption ids name deduction categories and lists tax and deduction categories that
 * may be exempted. It also finds wages linked to a given exemption and filters wages by STP
 * classification. New items come either from the base repository or from the hourly wages factory.
 * Account merging repoints only the AccountId column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API .PayrollAU.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class WagesPayrollCategoryRepository : Repository<ISAPIWagesPayrollCategory>, IWagesPayrollCategoryRepository, Aspects.ICombineAccounts
	{
		internal WagesPayrollCategoryRepository(IProductProfile profile)
			: base(profile)
		{
		}

		#region IAspect Members

		void Aspects.ICombineAccounts.CombineAccounts(Core.IUnitOfWork unitOfWork, IAccountPair accountPair)
		{
			// Only AccountId is rewritten here, unlike the expense repository, which also updates
			// a second account column.
			unitOfWork.UpdateSet<PayrollCategoryBase, WagesPayrollCategory>(_x => _x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<WagesPayrollCategory, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
		}

		#endregion

		public IWagesPayrollCategoryFactory HourlyWagesPayrollCategoryFactory
		{
			// Uses an "as" cast, so it returns null when the base factory is not an
			// IWagesPayrollCategoryFactory.
			get { return GetFactory() as IWagesPayrollCategoryFactory; }
		}

		#region IWagesPayrollCategoryRepository Members

		public bool ExemptionsAreTaxCategoryType(IDataSession dataSession, System.Collections.Generic.IList<int> exemptTaxCategories)
		{
			return true;
		}

		/// <summary>
		/// Works like the wages check in the expense repository. An empty list returns true.
		/// Otherwise the number of deduction rows whose RecordID is in the list must equal the list
		/// length, so an unknown or non-deduction id makes it false.
		/// </summary>
		public bool ExemptionsAreDeductionCategoryType(IDataSession dataSession, System.Collections.Generic.IList<int> exemptDeductionCategories)
		{
			if (exemptDeductionCategories.Count <= 0)
				return true;

			var newList = new System.Collections.Generic.List<int>(exemptDeductionCategories);

			return ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>(false).OfType<DeductionPayrollCategory>().Count(
				 cat => newList.Contains(cat.RecordID) ) == exemptDeductionCategories.Count();
		}

		public IWagesPayrollCategory GetWagesPayrollCategoryByName(IDataSession dataSession, string categoryName)
		{
			// Exact Equals match on Description. It returns the first match typed as
			// IWagesPayrollCategory, or null when none matches.
			return ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>(false).OfType<WagesPayrollCategory>().Where(cat => cat.Description.Equals(categoryName)).Select(c => c).FirstOrDefault<IWagesPayrollCategory>();
		}

		public IEnumerable<ISAPIWagesPayrollCategory> GetWagesByExemptionDeduction(IDataSession dataSession, IWagesExemptPayrollCategoryRef exemptionDeduction)
		{
			return GetWagesByExemption(dataSession, exemptionDeduction);
		}

		public IEnumerable<ISAPIWagesPayrollCategory> GetHourlyWagesByExemptionTax(IDataSession dataSession, IWagesExemptPayrollCategoryRef exemptionTax)
		{
			return GetWagesByExemption(dataSession, exemptionTax);
		}

		public IEnumerable<IWagesExemptPayrollCategorySummary> GetAllAllowableExemptions(IDataSession dataSession)
		{
			var unitOFWork = (IUnitOfWork)dataSession;
			// Deductions and taxes are read with two separate queries. Each summary is tagged with
			// its kind, so the caller can tell which type the Id refers to.
			List<WagesExemptPayrollCategorySummaryVO> deductions = unitOFWork.GetTable<PayrollCategoryBase>(false).OfType<DeductionPayrollCategory>()
				 .Select(c => new WagesExemptPayrollCategorySummaryVO(WagesExemptPayrollCategoryType.Deduction, c.Id,
																	  c.Description)).ToList();

			List<WagesExemptPayrollCategorySummaryVO> taxes = unitOFWork.GetTable<PayrollCategoryBase>(false).OfType<TaxPayrollCategory>()
				 .Select(c => new WagesExemptPayrollCategorySummaryVO(WagesExemptPayrollCategoryType.Tax, c.Id, c.Description)).
				 ToList();

			// Union removes items the value object treats as equal and keeps deductions before
			// taxes.
			return deductions.Union(taxes).ToList();
		}

		public ISAPIWagesPayrollCategory GetNewSystemItem(bool salaryWagesPayrollCategory)
		{
			// True takes the base repository's new item, and false takes a new hourly item from
			// the wages factory. Either one is then marked as a system category before it is
			// returned.
			ISAPIWagesPayrollCategory newWagesPayrollCategory = salaryWagesPayrollCategory ? GetNewItem() : GetNewHourlyWagesItem();
			newWagesPayrollCategory.IsSystem = true;
			return newWagesPayrollCategory;
		}

		public ISAPIWagesPayrollCategory GetNewHourlyWagesItem()
		{
			return HourlyWagesPayrollCategoryFactory.GetNewHourlyWagesItem();
		}

		public bool IsAccountReferenced(Huxley.API.Core.IDataSession dataSession, int accountId)
		{
			return ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>(false).OfType<WagesPayrollCategory>().Any(hourly => hourly.AccountId == accountId);
		}

		public IEnumerable<ISAPIWagesPayrollCategory> GetAllHourlyWages(IDataSession dataSession)
		{
			// The enum is compared as an int with the stored WageType. The query is not
			// materialized, so it runs when the caller enumerates it.
			return ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>(false).OfType<WagesPayrollCategory>().Where(pc => pc.WageType == (int)WagesType.Hourly);
		}

		/// <summary>
		/// Returns wages whose exemption map has an entry matching both the exemption's id and its
		/// type as an int. Both exemption lookups above call this. The list is built here.
		/// </summary>
		public IEnumerable<ISAPIWagesPayrollCategory> GetWagesByExemption(IDataSession dataSession, IWagesExemptPayrollCategoryRef exemptionRef)
		{
			int intPayrollCategoryType = (int)exemptionRef.PayrollCategoryTypeEnum;
			return ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>(false).OfType<WagesPayrollCategory>().Where(
				 hourly => hourly.ExemptPayrollCategoryMap.Any(
					 e => e.ExemptPayrollCategoryId == exemptionRef.PayrollCategoryId && e.ExemptPayrollCategoryType == intPayrollCategoryType)
					 ).ToList<WagesPayrollCategory>();
		}

		public IEnumerable<ISAPIWagesPayrollCategory> GetWagesPayrollCategoriesByStp2Category(IDataSession dataSession, int stpCategory)
		{
			// Reads the WagesPayrollCategory table directly instead of filtering the base table.
			// The result is built here with ToList.
			return ((IUnitOfWork)dataSession).GetTable<WagesPayrollCategory>(false)
									.Where(w => w.Stp2Category == stpCategory).ToList();
		}
		public IEnumerable<ISAPIWagesPayrollCategory> GetAllOldLumpSumEWages(IDataSession dataSession)
		{
			// Matches wages classified as LumpSumE under StpCategory whose Stp2Category is still
			// Undefined, so rows with any STP2 category set are left out.
			return ((IUnitOfWork)dataSession).GetTable<WagesPayrollCategory>(false)
									.Where(w => w.StpCategory == (int)STPCategory.LumpSumE && w.Stp2Category == (int)STP2Category.Undefined)
									.ToList();
		}
		#endregion
	}
}
