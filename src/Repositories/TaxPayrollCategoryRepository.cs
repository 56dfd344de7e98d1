using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using IProductProfile = VALNEVIK.Huxley.API.Configuration.IProductProfile;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Repository for tax payroll categories; also takes part in account merging by moving category
    /// account references from the secondary to the primary account.
    /// </summary>
    public class TaxPayrollCategoryRepository : Repository<ISAPITaxPayrollCategory>, ITaxPayrollCategoryRepository, ICombineAccounts
    {
        #region Payroll Categories

        /// <summary>
        /// Cached for the data session it was last looked up in and shared by every instance; a value
        /// that is still new means it has not been looked up yet.
        /// </summary>
        private static int _defaultPaygTaxPayrollCategoryId;

        private static IDataSession _defaultPaygTaxPayrollCategorySession;
        
        #endregion

        #region Construction

        internal TaxPayrollCategoryRepository(IProductProfile profile) : base(profile)
        {
        }

        #endregion

        #region Specialised Methods

        public ITaxPayrollCategory GetTaxPayrollCategoryByName(IDataSession dataSession, string categoryName)
        {
            var ds = (IUnitOfWork)dataSession;

            // Returns null when no tax category has this description; the match is on Description,
            // not on any separate name field.
            return ds.GetTable<PayrollCategoryBase>().OfType<TaxPayrollCategory>().FirstOrDefault(cat => cat.Description == categoryName);
        }

        public int DefaultPaygTaxPayrollCategory(IDataSession dataSession)
        {
            // Queries the database when the cache is still new or was filled from another data
            // session; later calls with the same session return the cached id even if the data changes.
            if (_defaultPaygTaxPayrollCategoryId.IsNew() || !ReferenceEquals(_defaultPaygTaxPayrollCategorySession, dataSession))
            {
                var uow = (IUnitOfWork)dataSession;
                // First() throws when no tax payroll category exists, and with no ordering the row
                // chosen is whichever the database returns first.
                _defaultPaygTaxPayrollCategoryId = uow.GetTable<PayrollCategoryBase>().OfType<TaxPayrollCategory>().First().RecordID;
                _defaultPaygTaxPayrollCategorySession = dataSession;
            }

            return _defaultPaygTaxPayrollCategoryId;
        }
        #endregion

        public bool IsAccountReferenced(IDataSession dataSession, int accountId)
        {
            var uow = (IUnitOfWork)dataSession;
            return uow.GetTable<PayrollCategoryBase>().OfType<TaxPayrollCategory>().Any(cat => cat.AccountId == accountId);
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Reassigns every tax category pointing at the secondary account in one set-based
            // update, so no entities are loaded or tracked.
            unitOfWork.UpdateSet<PayrollCategoryBase, TaxPayrollCategory>(_x => _x.AccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<TaxPayrollCategory, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
        }
    }
}
