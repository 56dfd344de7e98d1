/*
 * Answers lookups about after-tax superannuation deduction categories and moves their account
 * links. Each query casts the data session to IUnitOfWork, reads the shared PayrollCategoryBase
 * table and narrows it to SuperannuationDeductionAfterTaxPayrollCategory rows with OfType. The
 * three reference factory methods override base-class hooks and forward to the factory from
 * GetFactory, cast to the after-tax factory interface. The HasReferenceTo methods let callers
 * check whether another payroll category is still in use before changing or removing it.
 * IsAccountReferenced and CombineAccounts do the same job for accounts.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class SuperannuationDeductionAfterTaxPayrollCategoryRepository :
        SuperannuationPayrollCategoryRepository<ISAPISuperannuationDeductionAfterTaxPayrollCategory>,
        ISuperannuationDeductionAfterTaxPayrollCategoryRepository, ICombineAccounts
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create the repository;
        /// the profile goes unchanged to the base class.
        /// </summary>
        internal SuperannuationDeductionAfterTaxPayrollCategoryRepository(IProductProfile profile) : base(profile)
        {
        }

        public override ISuperannuationCalculationBasisPayrollCategoryRef
            GetNewSuperannuationCalculationBasisPayrollCategoryRef()
        {
            // The cast needs GetFactory to return a factory that implements the after-tax
            // interface; any other factory makes the cast throw InvalidCastException. The two
            // methods below rely on the same cast.
            return ((ISuperannuationDeductionAfterTaxPayrollCategoryFactory) GetFactory()).
                GetNewSuperannuationCalculationBasisPayrollCategoryRef();
        }

        public override ISuperannuationLimitPayrollCategoryRef GetNewSuperannuationLimitPayrollCategoryRef()
        {
            return ((ISuperannuationDeductionAfterTaxPayrollCategoryFactory) GetFactory()).
                GetNewSuperannuationLimitPayrollCategoryRef();
        }

        public override ISuperannuationExemptPayrollCategoryRef GetNewSuperannuationExemptPayrollCategoryRef()
        {
            return ((ISuperannuationDeductionAfterTaxPayrollCategoryFactory) GetFactory()).
                GetNewSuperannuationExemptPayrollCategoryRef();
        }

        public override IEnumerable<ISAPISuperannuationDeductionAfterTaxPayrollCategory>
            GetSuperByExemptionWages(IDataSession dataSession, ISuperannuationExemptPayrollCategoryRef exemptRef)
        {
            // The enum is converted to an int before the query, so the filter compares plain ints
            // against the stored type column.
            var catType = (int) exemptRef.PayrollCategoryTypeEnum;
            // A category is returned when any of its exempt map rows matches both the id and the
            // type. For example, with id 7 and type value 3, a row (7, 3) matches but a row (7, 4)
            // does not. ToList runs the query before returning, so the caller gets a filled list
            // rather than a deferred query.
            return ((IUnitOfWork) dataSession).GetTable<PayrollCategoryBase>().
                OfType<SuperannuationDeductionAfterTaxPayrollCategory>().
                Where(super => super.ExemptPayrollCategoryMap.Any(e => e.ExemptPayrollCategoryId == exemptRef.PayrollCategoryId &&
                                                                       e.ExemptPayrollCategoryType == catType)).ToList();
        }

        public bool HasReferenceToDeductionPayrollCategory(IDataSession session, int deductionPayrollCategoryId)
        {
            // Returns true when at least one after-tax category uses the given id as its
            // calculation basis or as its limit. Only the id is compared. The three methods below
            // apply the same test under other names.
            return ((IUnitOfWork) session).GetTable<PayrollCategoryBase>().OfType<SuperannuationDeductionAfterTaxPayrollCategory>()
                .Count(d => d.CalculationBasisPayrollCategoryId == deductionPayrollCategoryId ||
                            d.LimitPayrollCategoryId == deductionPayrollCategoryId) > 0;
        }

        public bool HasReferenceToHourlyWagesPayrollCategory(IDataSession session, int hourlyPayrollCategoryId)
        {
            return ((IUnitOfWork) session).GetTable<PayrollCategoryBase>().OfType<SuperannuationDeductionAfterTaxPayrollCategory>()
                .Count(d => d.CalculationBasisPayrollCategoryId == hourlyPayrollCategoryId ||
                            d.LimitPayrollCategoryId == hourlyPayrollCategoryId) > 0;
        }

        public bool HasReferenceToSalaryWagesPayrollCategory(IDataSession session, int salaryPayrollCategoryId)
        {
            return ((IUnitOfWork) session).GetTable<PayrollCategoryBase>().OfType<SuperannuationDeductionAfterTaxPayrollCategory>()
                .Count(d => d.CalculationBasisPayrollCategoryId == salaryPayrollCategoryId ||
                            d.LimitPayrollCategoryId == salaryPayrollCategoryId) > 0;
        }

        public bool HasReferenceToSuperannuationPayrollCategory(IDataSession session, int superannuationPayrollCategoryId)
        {
            return ((IUnitOfWork) session).GetTable<PayrollCategoryBase>().OfType<SuperannuationDeductionAfterTaxPayrollCategory>()
                .Count(d => d.CalculationBasisPayrollCategoryId == superannuationPayrollCategoryId ||
                            d.LimitPayrollCategoryId == superannuationPayrollCategoryId) > 0;
        }

        public bool IsAccountReferenced(IDataSession dataSession, int accountId)
        {
            // Returns true when at least one after-tax category posts to the given account.
            return ((IUnitOfWork) dataSession).GetTable<PayrollCategoryBase>().OfType<SuperannuationDeductionAfterTaxPayrollCategory>()
                .Any(cat => cat.AccountId == accountId);
        }

        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// ICombineAccounts reference.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // In one set-based update, rows matched through the SuperannuationPayrollCategory type
            // whose AccountId equals the secondary account are given the primary account.
            unitOfWork.UpdateSet<PayrollCategoryBase, SuperannuationPayrollCategory>(
                (SuperannuationPayrollCategory _x) => _x.AccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<SuperannuationPayrollCategory, int?>(_x => _x.AccountId,
                    accountPair.PrimaryAccountId, unitOfWork.Connection)
            );
        }
    }
}
