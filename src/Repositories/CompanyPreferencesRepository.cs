/*
 * Reads and writes the company preferences record and moves its default tax codes when two tax
 * codes are combined. GetPreferences returns the stored record, or a new unsaved one from the
 * factory when none exists. CombineTaxCodes changes the four default freight and tax-status codes
 * only when they match the secondary code. It saves only if at least one of them changed.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>Repository of company preferences.</summary>
    public class CompanyPreferencesRepository : 
        Repository<ISAPICompanyPreferences>,
        ICompanyPreferencesRepository,
        ICombineTaxCodes
    {
        #region Constructors

        public CompanyPreferencesRepository(IProductProfile profile)
            : base(profile)
        {
        }

        #endregion

        #region Methods
        public ICompanyPreferences GetPreferences(IUnitOfWork uow)
        {
            // SingleOrDefault throws if the table holds more than one row; an empty table gives
            // null.
            var preferences = (CompanyPreferences)uow.GetTable<CompanyPreferences>().SingleOrDefault();

            // The factory's new item is not inserted, so changes to it are not stored unless
            // Insert is called.
            return preferences ?? GetFactory().GetNewItem();
        }

        /// <summary>
        /// Queues the aggregate on the CompanyPreferences table with InsertOnSubmit; it is written
        /// only when the unit of work submits.
        /// </summary>
        public override void Insert(IUnitOfWork uow, ISAPICompanyPreferences aggregate) 
        {
            ((IEFCoreTable)uow.GetTable<CompanyPreferences>()).InsertOnSubmit(aggregate);
        }
        #region Implementation of ICombineTaxCodes

        public void CombineTaxCodes(IUnitOfWork uow, ITaxCodePair taxCodePair)
        {
            // Uses FirstOrDefault, so unlike GetPreferences this does not throw when more than one
            // row exists; only the first row is changed.
            CompanyPreferences entity = (CompanyPreferences)uow.GetTable<CompanyPreferences>().FirstOrDefault();

            if (entity == null)
            {
                return;
            }
            // Example: secondary id 7 and primary id 3, with customer freight and supplier tax
            // status both set to 7. Both become 3, and Update runs once.
            bool update = false;

            if (entity.DefaultCustomerFreightTaxCodeId == taxCodePair.SecondaryTaxCodeId)
            {
                entity.DefaultCustomerFreightTaxCodeId = taxCodePair.PrimaryTaxCodeId;
                update = true;
            }
            if (entity.DefaultCustomerTaxStatusTaxCodeId == taxCodePair.SecondaryTaxCodeId)
            {
                entity.DefaultCustomerTaxStatusTaxCodeId = taxCodePair.PrimaryTaxCodeId;
                update = true;
            }
            if (entity.DefaultSupplierFreightTaxCodeId == taxCodePair.SecondaryTaxCodeId)
            {
                entity.DefaultSupplierFreightTaxCodeId = taxCodePair.PrimaryTaxCodeId;
                update = true;
            }
            if (entity.DefaultSupplierTaxStatusTaxCodeId == taxCodePair.SecondaryTaxCodeId)
            {
                entity.DefaultSupplierTaxStatusTaxCodeId = taxCodePair.PrimaryTaxCodeId;
                update = true;
            }
            // When no default matched the secondary code, nothing is written.
            if (update)
            {
                Update(uow, entity);
            }
        }
        #endregion
        #endregion
    }
}
