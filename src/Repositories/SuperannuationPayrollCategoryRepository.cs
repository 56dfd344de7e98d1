/*
 * Finds superannuation payroll categories by their description and lists wages categories that can
 * serve as superannuation exemptions, both by querying the payroll category table through the data
 * session cast to a unit of work. The name lookup tries three category kinds in a fixed order and
 * stops at the first match. Derived repositories create the calculation-basis, limit and exemption
 * reference objects, and find items by an exemption reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public abstract class SuperannuationPayrollCategoryRepository<TISAPI> :
        Repository<TISAPI>, ISuperannuationPayrollCategoryRepository<TISAPI> where TISAPI : class, IAggregateRoot
    {
        internal SuperannuationPayrollCategoryRepository(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Searches after-tax deduction categories first, then before-tax deduction categories,
        /// then expense categories, and returns the first category whose Description equals the
        /// given name. If an after-tax category and an expense category share a name, the after-tax
        /// one is returned. Returns null when none of the three kinds matches. The data session
        /// must be an IUnitOfWork, or the cast throws.
        /// </summary>
        public virtual ISuperannuationPayrollCategory GetSuperannuationPayrollCategoryByName(
            IDataSession dataSession, string superPayrollCategoryName)
        {
            var afterTaxSuperDeductionCategory =
                 ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>().OfType<SuperannuationDeductionAfterTaxPayrollCategory>()
                     .FirstOrDefault(cat => cat.Description.Equals(superPayrollCategoryName));

            if (afterTaxSuperDeductionCategory != null)
            {
                return afterTaxSuperDeductionCategory;
            }

            var beforeTaxSuperDeductionCategory =
                 ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>().OfType<SuperannuationDeductionBeforeTaxPayrollCategory>()
                     .FirstOrDefault(cat => cat.Description.Equals(superPayrollCategoryName));

            if (beforeTaxSuperDeductionCategory != null)
            {
                return beforeTaxSuperDeductionCategory;
            }

            var superannuationExpenseCategory =
                 ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>().OfType<SuperannuationExpensePayrollCategory>()
                     .FirstOrDefault(cat => cat.Description.Equals(superPayrollCategoryName));

            return superannuationExpenseCategory;
        }

        /// <summary>
        /// Every wages category becomes a summary tagged as a System exemption, carrying its id and
        /// description. ToList builds the list immediately, so the query runs inside this call.
        /// </summary>
        public IEnumerable<ISuperannuationExemptPayrollCategorySummary> GetAllAllowableExemptions(IDataSession dataSession)
        {
            var exemptions = ((IUnitOfWork)dataSession).GetTable<PayrollCategoryBase>().OfType<WagesPayrollCategory>()
                .Select(c => new SuperannuationExemptPayrollCategorySummaryVO(
                                 SuperExemptPayrollCategoryType.System,
                                 c.Id,
                                 c.Description)).ToList();
            return exemptions;
        }

        #region Abstract methods

        public abstract ISuperannuationCalculationBasisPayrollCategoryRef GetNewSuperannuationCalculationBasisPayrollCategoryRef();
        public abstract ISuperannuationLimitPayrollCategoryRef GetNewSuperannuationLimitPayrollCategoryRef();
        public abstract ISuperannuationExemptPayrollCategoryRef GetNewSuperannuationExemptPayrollCategoryRef();
        public abstract IEnumerable<TISAPI> GetSuperByExemptionWages(IDataSession dataSession, ISuperannuationExemptPayrollCategoryRef exemptRef);

        #endregion
    }
}
