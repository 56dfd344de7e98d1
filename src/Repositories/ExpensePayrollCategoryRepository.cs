/*
 * Reads expense payroll categories out of the shared payroll category table and reports how they
 * relate to wages categories, other payroll categories and accounts. Each query casts the incoming
 * session to a unit of work, reads the base payroll category table and narrows it with OfType to
 * the subtype it needs. The four HasReferenceTo methods share one private check. The exemption
 * lookup shares a private filter on the exemption map. Account merging uses set-based updates
 * through the unit of work and is reachable only through the ICombineAccounts interface.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API .PayrollAU.Entities;
using System.Data;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class ExpensePayrollCategoryRepository : Repository <ISAPIExpensePayrollCategory>, IExpensePayrollCategoryRepository, Aspects.ICombineAccounts
	{
		internal ExpensePayrollCategoryRepository(IProductProfile profile) : base(profile)
		{
		}

		#region IExpensePayrollCategoryRepository Members

		/// <summary>
		/// An empty list returns true before any query runs. Otherwise it counts the wages rows
		/// whose RecordID is in the list and requires that count to equal the list length. If
		/// RecordIDs are unique, a list such as [5, 5] matches one row against a length of 2 and
		/// returns false, as does any id that is not a wages category.
		/// </summary>
		public bool ExemptionsAreWagesCategoryType(IDataSession dataSession, System.Collections.Generic.IList<int> exemptWagesCategories)
		{
			if (exemptWagesCategories.Count <= 0)
				return true;

			System.Collections.Generic.List<int> newList = new System.Collections.Generic.List<int>(exemptWagesCategories);
			return ((Core.IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>(false).OfType<WagesPayrollCategory>().Count(
				 cat => newList.Contains(cat.RecordID) ) == exemptWagesCategories.Count();
		}

		/// <summary>
		/// The description must match exactly with Equals, and the first match is returned. It
		/// returns null when no expense category has that description.
		/// </summary>
		public IExpensePayrollCategory GetExpensePayrollCategoryByName(IDataSession dataSession, string categoryName)
		{
			return ((Core.IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>(false).OfType<ExpensePayrollCategory>().FirstOrDefault(cat => cat.Description.Equals(categoryName));
		}

		public bool HasReferenceToDeductionPayrollCategory(Huxley.API.Core.IDataSession session, int deductionPayrollCategoryId)
		{
			return HasReferenceToPayrollCategory(session, deductionPayrollCategoryId);
		}

		public bool HasReferenceToHourlyWagesPayrollCategory(Huxley.API.Core.IDataSession session, int hourlyPayrollCategoryId)
		{
			return HasReferenceToPayrollCategory(session, hourlyPayrollCategoryId);
		}

		public bool HasReferenceToSalaryWagesPayrollCategory(Huxley.API.Core.IDataSession session, int salaryPayrollCategoryId)
		{
			return HasReferenceToPayrollCategory(session, salaryPayrollCategoryId);
		}

		public bool HasReferenceToSuperannuationPayrollCategory(Huxley.API.Core.IDataSession session, int superannuationPayrollCategoryId)
		{
			return HasReferenceToPayrollCategory(session, superannuationPayrollCategoryId);
		}

		/// <summary>
		/// Does not tell category kinds apart. The id is compared with both the limit and the
		/// calculation-basis columns, so a deduction id and a wages id are handled the same way.
		/// </summary>
		private static bool HasReferenceToPayrollCategory(Huxley.API.Core.IDataSession session, int payrollCategoryId)
		{
			return  ((Core.IUnitOfWork)session).GetTable<PayrollCategoryBase>(false).OfType<ExpensePayrollCategory>().Any(p => p.LimitPayrollCategoryId == payrollCategoryId || p.CalculationBasisPayrollCategoryId == payrollCategoryId);
		}

		public IEnumerable<ISAPIExpensePayrollCategory> GetExpenseByExemptionWages(IDataSession dataSession, IExpenseExemptPayrollCategoryRef exemptWages)
		{
			return GetExpenseByExemption(dataSession, exemptWages);
		}

		/// <summary>
		/// The enum is turned into an int so it can be compared with the stored
		/// ExemptPayrollCategoryType column. The result is not passed through ToList, so the query
		/// runs only when the caller enumerates it.
		/// </summary>
		private static IEnumerable<ISAPIExpensePayrollCategory> GetExpenseByExemption(IDataSession dataSession, IExpenseExemptPayrollCategoryRef exemptRef)
		{
			var payrollCategoryType = (int)exemptRef.PayrollCategoryTypeEnum;

			return ((Core.IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>(false).OfType<ExpensePayrollCategory>().Where(
				 expense => expense.ExemptPayrollCategoryMap.Any(
					 e => e.ExemptPayrollCategoryId == exemptRef.PayrollCategoryId && e.ExemptPayrollCategoryType == payrollCategoryType)
					 );
		}

		/// <summary>
		/// Every wages category becomes one summary with 0 as the first argument, its Id and its
		/// Description. The list is built here. This uses Id, while ExemptionsAreWagesCategoryType
		/// matches on RecordID.
		/// </summary>
		public IEnumerable<IExpenseExemptPayrollCategorySummary> GetAllAllowableExemptions(IDataSession dataSession)
		{
			return ((Core.IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>(false).OfType<WagesPayrollCategory>()
				 .Select(c => new ExpenseExemptPayrollCategorySummaryVO(0, c.Id, c.Description)).ToList();
		}

		/// <summary>
		/// A category counts as a reference if either its AccountId or its ExpenseAccountId equals
		/// the account.
		/// </summary>
		public bool IsAccountReferenced(Huxley.API.Core.IDataSession dataSession, int accountId)
		{
			return ((Core.IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>(false).OfType<ExpensePayrollCategory>().Any(cat => cat.AccountId == accountId || cat.ExpenseAccountId == accountId);
		}

		#endregion

		#region IAspect Members

		/// <summary>
		/// Two separate set updates repoint first AccountId and then ExpenseAccountId from the
		/// secondary account to the primary one. A row that uses the secondary account in both
		/// columns is changed by both updates.
		/// </summary>
		void Aspects.ICombineAccounts.CombineAccounts(Core.IUnitOfWork unitOfWork, IAccountPair accountPair)
		{
			unitOfWork.UpdateSet<PayrollCategoryBase, ExpensePayrollCategory>(_x => _x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<ExpensePayrollCategory, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
			unitOfWork.UpdateSet<PayrollCategoryBase, ExpensePayrollCategory>(_x => _x.ExpenseAccountId == accountPair.SecondaryAccountId, new ColumnAssignment<ExpensePayrollCategory, int?>(_x => _x.ExpenseAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
		}

		#endregion
	}
}
