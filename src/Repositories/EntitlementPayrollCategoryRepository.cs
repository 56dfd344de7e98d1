/*
 * Answers questions about entitlement payroll categories by querying the unit of work that each
 * data session is cast to. The hourly-wages link checks, exemption lookups and employee
 * entitlement lookups all filter the same PayrollCategoryBase table by subtype and join it to the
 * linked and exempt category maps. Merging two accounts goes through the explicit ICombineAccounts
 * method, which moves every entitlement category off the secondary account in one bulk update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Aspects;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    internal class ActivitySum
    {
        public int RecordId { get; set; }
        public decimal TotalAmount { get; set; }
        public int PayrollCategoryId { get; set; }
        public int Month { get; set; }
    }

    public class EntitlementPayrollCategoryRepository : Repository<ISAPIEntitlementPayrollCategory>, IEntitlementPayrollCategoryRepository, ICombineAccounts
	{

        /// <summary>
        /// Internal, so instances are created inside this assembly; the profile is only passed to
        /// the base repository.
        /// </summary>
        internal EntitlementPayrollCategoryRepository(IProductProfile profile) : base(profile)
        {
        }

        public IEntitlementPayrollCategory GetEntitlementCategoryByName(IDataSession dataSession, string entitlementName)
        {
            // The cast throws if the session is not an IUnitOfWork; FirstOrDefault returns null
            // when no description matches.
            return ((IUnitOfWork)dataSession)
                .GetTable<PayrollCategoryBase>()
                .OfType<EntitlementPayrollCategory>()
                .FirstOrDefault(c => c.Description.Equals(entitlementName));
        }

        public bool HasReferenceToHourlyWagesPayrollCategory(IDataSession session, int hourlyWagesPayrollCategoryId)
        {
            return HasReferenceToPayrollCategory(session, hourlyWagesPayrollCategoryId);
        }

        private static bool HasReferenceToPayrollCategory(IDataSession session, int payrollCategoryId)
        {
            var uow = (IUnitOfWork)session;

            // Checks calculation-basis references first, so the link map query runs only when no
            // entitlement uses the category as its basis.
            var linkedToEntitlement = uow.GetTable<PayrollCategoryBase>().OfType<EntitlementPayrollCategory>()
                .Any(p => p.CalculationBasisPayrollCategoryId == payrollCategoryId);

            if (linkedToEntitlement)
            {
                return true;
            }

            return uow.GetTable<LinkedPayrollCategoryMap>().Any(l => l.LinkedHourlyWagesPayrollCategoryId == payrollCategoryId);
        }

        public bool LinkedWagesAreHourlyWagesCategoryType(IDataSession dataSession, IList<int> linkedWagesCategories)
        {
            return CategoriesAreHourlyWagesCategories(dataSession, linkedWagesCategories);
        }
        public bool ExemptionsAreHourlyWagesCategoryType(IDataSession dataSession, IList<int> exemptHourlyWagesCategories)
        {
            return CategoriesAreHourlyWagesCategories(dataSession, exemptHourlyWagesCategories);
        }

        /// <summary>
        /// Returned unmaterialised, so the query runs each time the caller enumerates it.
        /// </summary>
        public IEnumerable<ISAPIEntitlementPayrollCategory> GetEntitlementsByWagePayrollCategoryLink(IUnitOfWork uow, int hourlyWagesPayrollCategoryId)
        {
            return uow.GetTable<PayrollCategoryBase>().OfType<EntitlementPayrollCategory>()
                .Where(en => en.LinkedPayrollCategoryMap.Select(l => l.LinkedHourlyWagesPayrollCategoryId).Contains(hourlyWagesPayrollCategoryId));
        }

        public IEnumerable<int> GetEmployeeEntitlementIdsWithLinkedWagesPayrollCategory(IUnitOfWork uow, int employeeId, int linkedHourlyPayrollCategoryId)
        {
            // Collects the ids of both kinds of entitlement line on this employee's payroll
            // details.
            var entitlements = uow.GetTable<EmployeePayrollDetailsLineBase>()
                .Where(_ => _.EmployeePayrollDetails.EmployeeId == employeeId)
                .OfType<EmployeePayrollDetailsEntitlementLine>().Select(_ => _.PayrollCategoryId).ToList();

            var payTemplateEntitlements = uow.GetTable<EmployeePayrollDetailsLineBase>()
                .Where(_ => _.EmployeePayrollDetails.EmployeeId == employeeId)
                .OfType<EmployeePayrollDetailsUserDefinedEntitlementLine>().Select(_ => _.PayrollCategoryId).ToList();

            // Union drops ids that appear in both line kinds.
            var linkedEntitlementIds = entitlements.Union(payTemplateEntitlements).ToList();

            // The join pairs each entitlement with its link map rows, keeping only rows that link
            // the given hourly category.
            return uow.GetTable<PayrollCategoryBase>()
                .OfType<EntitlementPayrollCategory>()
                .Join(uow.GetTable<LinkedPayrollCategoryMap>(), epc => epc.RecordID, lpcm => lpcm.ParentPayrollCategoryId, (epc, lpcm) => new{ epc, lpcm})
                .Where(h => h.lpcm.LinkedHourlyWagesPayrollCategoryId == linkedHourlyPayrollCategoryId)
                .Select(e => new{e.epc.RecordID, e.lpcm.ParentPayrollCategoryId})
                .ToList()
                .Where(epc => linkedEntitlementIds.Contains(epc.ParentPayrollCategoryId))
                .Select(epc => epc.RecordID)   
                .ToList();
        }

        private static bool CategoriesAreHourlyWagesCategories(IDataSession dataSession, IList<int> payrollCategories)
        {
            // An empty list is accepted as all hourly; a null list throws here.
            if (payrollCategories.Count <= 0)
            {
                return true;
            }

            // Copied into a List so the query can test membership with Contains.
            var ids = new List<int>(payrollCategories);

            // Keeps only wages categories with WageType 1 whose id is in the list.
            var hourlyCategories = ((IUnitOfWork) dataSession).GetTable<PayrollCategoryBase>().OfType<WagesPayrollCategory>()
                .Where(wc=>wc.WageType == 1)
                .Where(cat => ids.Contains(cat.RecordID));

            // Each matching row counts once, so the answer is true only when the matching rows
            // equal the input count; for input [4, 9] with only 4 matching, 1 differs from 2 and
            // the result is false.
            return hourlyCategories.Count() == payrollCategories.Count;
        }

        public IEnumerable<ISAPIEntitlementPayrollCategory> GetEntitlementByExemptionHourly(IDataSession dataSession, IEntitlementExemptPayrollCategoryRef exemptionHourly)
        {
            // The enum is cast to int because the map stores the exemption type as an integer
            // column.
            var payrollCategoryType = (int) exemptionHourly.PayrollCategoryTypeEnum;

            return ((IUnitOfWork) dataSession)
                .GetTable<PayrollCategoryBase>()
                .OfType<EntitlementPayrollCategory>()
                .Where(et => et.ExemptPayrollCategoryMap.Any(e =>
                    e.ExemptPayrollCategoryId == exemptionHourly.PayrollCategoryId
                    && e.ExemptPayrollCategoryType == payrollCategoryType));
        }

        public IEnumerable<IEntitlementExemptPayrollCategorySummary>GetAllAllowableExemptions(IDataSession dataSession)
        {
            // ToList runs the query here, so each summary is built from the row data with the
            // Wages type.
            return ((IUnitOfWork)dataSession)
                .GetTable<PayrollCategoryBase>()
                .OfType<WagesPayrollCategory>()
                .Where(wpc=>wpc.WageType == 1)
                .Select(c =>
                    new EntitlementExemptPayrollCategorySummaryVO(EntitlementExemptPayrollCategoryType.Wages,
                        c.Id, c.Description)).ToList();

        }

        public bool IsAccountReferenced(IDataSession dataSession, int accountId)
        {
            var uow = (IUnitOfWork) dataSession;

            return uow.GetTable<PayrollCategoryBase>()
                .OfType<EntitlementPayrollCategory>()
                .Any(cat => cat.AccountId == accountId);
        }

        /// <summary>
        /// Explicit implementation, so it can be called only through an ICombineAccounts reference.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // One bulk update sets AccountId to the primary account on every entitlement category
            // that pointed at the secondary account; rows on other accounts are left unchanged.
            unitOfWork.UpdateSet<PayrollCategoryBase, EntitlementPayrollCategory>((EntitlementPayrollCategory _x) => _x.AccountId == accountPair.SecondaryAccountId, new object[]
            {
                new ColumnAssignment<EntitlementPayrollCategory, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection)
            });
        }
    }
}
