using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Provides data access functionality for Superannuation Expense PayrollCategory.
    /// </summary>
    public class SuperannuationExpensePayrollCategoryRepository : SuperannuationPayrollCategoryRepository<ISAPISuperannuationExpensePayrollCategory>, ISuperannuationExpensePayrollCategoryRepository, ICombineAccounts
    {
        #region **** Constructors and Destructors ****

        /// <summary>
        /// Initializes a new instance of the <see cref="SuperannuationExpensePayrollCategoryRepository"/> class.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        internal SuperannuationExpensePayrollCategoryRepository(IProductProfile profile)
            : base(profile)
        {
        }

        #endregion

        #region **** Methods ****

        /// <summary>
        /// Gets a new instance of the <see cref="ISuperannuationCalculationBasisPayrollCategoryRef"/> interface.
        /// </summary>
        /// <returns>
        /// The new instance of the <see cref="ISuperannuationCalculationBasisPayrollCategoryRef"/> interface.
        /// </returns>
        public override ISuperannuationCalculationBasisPayrollCategoryRef GetNewSuperannuationCalculationBasisPayrollCategoryRef()
        {
            // Every Get-new-ref method here casts GetFactory() to the expense factory, so the
            // factory registered for this repository must implement
            // ISuperannuationExpensePayrollCategoryFactory.
            return ((ISuperannuationExpensePayrollCategoryFactory)GetFactory()).GetNewSuperannuationCalculationBasisPayrollCategoryRef();
        }

        /// <summary>
        /// Gets a new instance of the <see cref="ISuperannuationLimitPayrollCategoryRef"/> interface.
        /// </summary>
        /// <returns>
        /// The new instance of the <see cref="ISuperannuationLimitPayrollCategoryRef"/> interface.
        /// </returns>
        public override ISuperannuationLimitPayrollCategoryRef GetNewSuperannuationLimitPayrollCategoryRef()
        {
            return ((ISuperannuationExpensePayrollCategoryFactory)GetFactory()).GetNewSuperannuationLimitPayrollCategoryRef();
        }

        /// <summary>
        /// Gets a new instance of the <see cref="ISuperannuationExemptPayrollCategoryRef"/> interface.
        /// </summary>
        /// <returns>
        /// The new instance of the <see cref="ISuperannuationExemptPayrollCategoryRef"/> interface.
        /// </returns>
        public override ISuperannuationExemptPayrollCategoryRef GetNewSuperannuationExemptPayrollCategoryRef()
        {
            return ((ISuperannuationExpensePayrollCategoryFactory)GetFactory()).GetNewSuperannuationExemptPayrollCategoryRef();
        }

        /// <summary>
        /// Gets the super by exemption wages.
        /// </summary>
        /// <param name="dataSession">The data session.</param>
        /// <param name="exemptRef">The exempt reference.</param>
        /// <returns>List of super categories that use the given exempt ref</returns>
        public override IEnumerable<ISAPISuperannuationExpensePayrollCategory> GetSuperByExemptionWages(IDataSession dataSession, ISuperannuationExemptPayrollCategoryRef exemptRef)
        {
            var peerSession = dataSession as IUnitOfWork;
            // The exempt map keeps the category type as an int column, so the enum is converted
            // before the query and only an int is compared.
            int payrollCategoryType = (int)exemptRef.PayrollCategoryTypeEnum;

            // A match needs both the category id and its type. An id shared by categories of
            // different kinds still counts only where the type also agrees. ToList runs the query
            // here, not when the caller enumerates.
            return peerSession.GetTable<PayrollCategoryBase>()
                .OfType<SuperannuationExpensePayrollCategory>()
                .Where(super => super.ExemptPayrollCategoryMap
                .Any(e => e.ExemptPayrollCategoryId == exemptRef.PayrollCategoryId &&
                            e.ExemptPayrollCategoryType == payrollCategoryType)).ToList();
        }

        /// <summary>
        /// Determines whether the payroll category identified by the given identifier is referenced by a superannuation.
        /// </summary>
        /// <param name="session">The data session.</param>
        /// <param name="deductionPayrollCategoryId">The payroll category identifier.</param>
        /// <returns><see langword="true"/> if the payroll category is referenced; otherwise, <see langword="false"/>.</returns>
        public bool HasReferenceToDeductionPayrollCategory(IDataSession session, int deductionPayrollCategoryId)
        {
            // Either reference slot counts, the calculation basis or the limit. The id is compared
            // without any category type, so any category with that id matches.
            return ((IUnitOfWork)session).GetTable<PayrollCategoryBase>()
                .OfType<SuperannuationExpensePayrollCategory>()
                .Count(
                    d =>
                    d.CalculationBasisPayrollCategoryId == deductionPayrollCategoryId ||
                    d.LimitPayrollCategoryId == deductionPayrollCategoryId) > 0;
        }


        /// <summary>
        /// This uses the same test as the deduction, salary and superannuation checks. Only the
        /// parameter name differs, so a change to one predicate should be made to all four.
        /// </summary>
        public bool HasReferenceToHourlyWagesPayrollCategory(IDataSession session, int hourlyPayrollCategoryId)
        {
            return ((IUnitOfWork)session).GetTable<PayrollCategoryBase>()
                .OfType<SuperannuationExpensePayrollCategory>()
                .Count(
                    d =>
                    d.CalculationBasisPayrollCategoryId == hourlyPayrollCategoryId ||
                    d.LimitPayrollCategoryId == hourlyPayrollCategoryId) > 0;
        }

        /// <summary>
        /// Determines whether the payroll category identified by the given identifier is referenced by a superannuation.
        /// </summary>
        /// <param name="session">The data session.</param>
        /// <param name="salaryPayrollCategoryId">The payroll category identifier.</param>
        /// <returns><see langword="true"/> if the payroll category is referenced; otherwise, <see langword="false"/>.</returns>
        public bool HasReferenceToSalaryWagesPayrollCategory(IDataSession session, int salaryPayrollCategoryId)
        {
            return ((IUnitOfWork)session).GetTable<PayrollCategoryBase>()
                .OfType<SuperannuationExpensePayrollCategory>()
                .Count(
                    d =>
                    d.CalculationBasisPayrollCategoryId == salaryPayrollCategoryId ||
                    d.LimitPayrollCategoryId == salaryPayrollCategoryId) > 0;
        }

        /// <summary>
        /// Determines whether the payroll category identified by the given identifier is referenced by a superannuation.
        /// </summary>
        /// <param name="session">The data session.</param>
        /// <param name="superannuationPayrollCategoryId">The payroll category identifier.</param>
        /// <returns><see langword="true"/> if the payroll category is referenced; otherwise, <see langword="false"/>.</returns>
        public bool HasReferenceToSuperannuationPayrollCategory(IDataSession session, int superannuationPayrollCategoryId)
        {
            return ((IUnitOfWork)session).GetTable<PayrollCategoryBase>()
                .OfType<SuperannuationExpensePayrollCategory>()
                .Count(
                    d =>
                    d.CalculationBasisPayrollCategoryId == superannuationPayrollCategoryId ||
                    d.LimitPayrollCategoryId == superannuationPayrollCategoryId) > 0;
        }

        /// <summary>
        /// Determines whether the specified account id is referenced by any superannuation expense payroll category.
        /// </summary>
        /// <param name="dataSession">The data session.</param>
        /// <param name="accountId">The account id.</param>
        /// <returns>
        ///   <c>true</c> if the specified account id is referenced; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAccountReferenced(IDataSession dataSession, int accountId)
        {
            var session = dataSession as IUnitOfWork;

            // The account counts as used if it appears in either AccountId or ExpenseAccountId.
            return session.GetTable<PayrollCategoryBase>().OfType<SuperannuationExpensePayrollCategory>().Any(
                cat => cat.AccountId == accountId || cat.ExpenseAccountId == accountId);
        }

        /// <summary>
        /// Gets the superannuation guarantee categories.
        /// </summary>
        /// <param name="dataSession">The data session.</param>
        /// <returns>The list of superannuation guarantee categories.</returns>
        public IEnumerable<ISuperannuationExpensePayrollCategory> GetSuperannuationGuaranteeCategories(IDataSession dataSession)
        {
            var session = dataSession as IUnitOfWork;

            var superannuationExpensePayrollCategory = session.GetTable<PayrollCategoryBase>().OfType<SuperannuationExpensePayrollCategory>();

            // This returns a deferred query. It runs when enumerated, so the session must still be
            // open at that point. Only categories whose contribution basis equals the guarantee
            // monthly earnings limit type are included.
            return superannuationExpensePayrollCategory.Where(
                pc => pc.ContributionBasis == (int)EmployerContributionBasisType.CalculateFromSuperannuationGuaranteeMonthlyEarningsLimit);
        }

        #endregion

        #region ICombineAccounts members

        /// <summary>
        /// This moves every reference from the secondary account to the primary account. Both
        /// account columns are updated, because a category can point at the secondary account from
        /// either one or from both.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Each set-based update changes matching rows directly in the store. The two updates
            // filter on different columns, so their order does not change the result.
            unitOfWork.UpdateSet<PayrollCategoryBase, SuperannuationExpensePayrollCategory>(_x => _x.AccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<SuperannuationExpensePayrollCategory, int?>(_x => _x.AccountId,
                accountPair.PrimaryAccountId, unitOfWork.Connection));

            unitOfWork.UpdateSet<PayrollCategoryBase, SuperannuationExpensePayrollCategory>(_x => _x.ExpenseAccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<SuperannuationExpensePayrollCategory, int?>(_x => _x.ExpenseAccountId,
                accountPair.PrimaryAccountId, unitOfWork.Connection));
        }

        #endregion
    }
}
