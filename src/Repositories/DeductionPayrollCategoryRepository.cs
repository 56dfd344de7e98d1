/*
 * Answers questions about deduction payroll categories and updates their account references, by
 * querying the PayrollCategoryBase table and narrowing it with OfType to DeductionPayrollCategory
 * rows, or to TaxPayrollCategory rows when listing exemptions. Each method casts the incoming
 * IDataSession to IUnitOfWork, so a session of any other type becomes null and the call throws
 * NullReferenceException. The reference checks let callers learn whether a wages category or an
 * account is still used by some deduction. CombineAccounts moves every deduction from a secondary
 * account to a primary one in one set-based update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class DeductionPayrollCategoryRepository : Repository<ISAPIDeductionPayrollCategory>, IDeductionPayrollCategoryRepository, ICombineAccounts
    {
        /// <summary>
        /// Internal, so only code inside this assembly can create the repository; the profile goes
        /// straight to the base Repository.
        /// </summary>
        internal DeductionPayrollCategoryRepository(IProductProfile profile)
            : base(profile)
        {
        }

        #region Implementation of IDeductionPayrollCategoryRepository

        public IDeductionPayrollCategory GetDeductionPayrollCategoryByName(IDataSession dataSession, string deductionName)
        {
            // Returns null when no deduction has this description; when several do, only the first
            // one found is returned.
            return ((dataSession as IUnitOfWork).GetTable<PayrollCategoryBase>()).OfType<DeductionPayrollCategory>().FirstOrDefault(cat => cat.Description.Equals(deductionName));
        }

        public bool ExemptionsAreTaxCategoryType(IDataSession dataSession, IList<int> exemptTaxCategories)
        {
            return true;
        }

        public bool HasReferenceToHourlyWagesPayrollCategory(IDataSession session, int hourlyWagesPayrollCategoryId)
        {
            // Hourly and salary categories live in the same table, so both checks share one query
            // on the id.
            return HasReferenceToPayrollCategory(session, hourlyWagesPayrollCategoryId);
        }

        public bool HasReferenceToSalaryWagesPayrollCategory(IDataSession session, int salaryWagesPayrollCategoryId)
        {
            return HasReferenceToPayrollCategory(session, salaryWagesPayrollCategoryId);
        }

        private static bool HasReferenceToPayrollCategory(IDataSession session, int payrollCategoryId)
        {
            // True when any deduction uses the id as its calculation basis or as its limit; for id
            // 7, a deduction with LimitPayrollCategoryId 7 is enough.
            return (session as IUnitOfWork).GetTable<PayrollCategoryBase>().OfType<DeductionPayrollCategory>().Any(d => d.CalculationBasisPayrollCategoryId == payrollCategoryId
                                                                                                            || d.LimitPayrollCategoryId == payrollCategoryId);
        }

        public IEnumerable<ISAPIDeductionPayrollCategory> GetDeductionByExemptionTax(IDataSession dataSession, IDeductionExemptPayrollCategoryRef exemptionTax)
        {
            // Matching needs both the id and the category type, so a tax category with id 5 does
            // not match an exemption of another type that also has id 5. ToList runs the query at
            // once rather than on later enumeration.
            return (dataSession as IUnitOfWork).GetTable<PayrollCategoryBase>().OfType<DeductionPayrollCategory>().Where(hourly => hourly.ExemptPayrollCategoryMap.Any(e => e.ExemptPayrollCategoryId == exemptionTax.PayrollCategoryId
                                                                                                                   && e.ExemptPayrollCategoryType ==
                                                                                                                   (int)exemptionTax.PayrollCategoryTypeEnum)).ToList();
        }

        public IEnumerable<IDeductionExemptPayrollCategorySummary> GetAllAllowableExemptions(IDataSession dataSession)
        {
            // Only tax categories are offered as exemptions, each wrapped as a summary of type Tax
            // with its id and description.
            return ((dataSession as IUnitOfWork).GetTable<PayrollCategoryBase>()).OfType<TaxPayrollCategory>().Select(c => new DeductionExemptPayrollCategorySummaryVO(DeductionExemptPayrollCategoryType.Tax, c.Id, c.Description)).ToList();
        }

        public bool IsAccountReferenced(IDataSession dataSession, int accountId)
        {
            return (dataSession as IUnitOfWork).GetTable<PayrollCategoryBase>().OfType<DeductionPayrollCategory>().Any(cat => cat.AccountId == accountId);
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            //This has to go through IUnitOfWork now because the service could be calling it
            unitOfWork.UpdateSet<PayrollCategoryBase, DeductionPayrollCategory>(_x => _x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<DeductionPayrollCategory, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
        }

        #endregion
    }
}
