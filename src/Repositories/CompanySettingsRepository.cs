/*
 * Reads and inserts the company settings record. GetSettings returns the single stored row, or a
 * new unsaved item from the factory when the table is empty. A second row in the table makes
 * SingleOrDefault throw.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>Repository of company settings.</summary>
    public class CompanySettingsRepository : Repository<ISAPICompanySettings>, ICompanySettingsRepository
    { 
        #region Constructors

        public CompanySettingsRepository(IProductProfile profile)
            : base(profile)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Queues the aggregate on the CompanySettings table; it is written only when the unit of
        /// work submits.
        /// </summary>
        public override void Insert(IUnitOfWork uow, ISAPICompanySettings aggregate)
        {
            ((IEFCoreTable)uow.GetTable<CompanySettings>()).InsertOnSubmit(aggregate);
        }

        public ICompanySettings GetSettings(IUnitOfWork uow)
        {
            var settings = (CompanySettings)uow.GetTable<CompanySettings>().SingleOrDefault();

            
            // The fallback item is not inserted, so it is not stored unless a caller passes it to
            // Insert.
            return settings ?? GetFactory().GetNewItem();
        }
        #endregion
    }
}
