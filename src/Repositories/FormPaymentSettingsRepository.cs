/*
 * Reads the single form payment settings row through the unit of work and falls back to a fresh,
 * unsaved item from the repository's factory when the table is empty, so callers get an object
 * either way.
 */
using System.Linq;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Forms;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class FormPaymentSettingsRepository : Repository<ISAPIFormPaymentSettings>, IFormPaymentSettingsRepository
    {
        public FormPaymentSettingsRepository(IProductProfile profile) : base(profile)
        {
        }

        public IFormPaymentSettings GetFormPaymentSettings(IUnitOfWork uow)
        {
            // SingleOrDefault throws if more than one row exists, so the table is expected to hold
            // at most one.
            var formPaymentSettings = 
                uow.GetTable<FormPaymentSettings>().SingleOrDefault();

            return formPaymentSettings ?? GetNewFormPaymentSettingsItem();
        }

        private IFormPaymentSettings GetNewFormPaymentSettingsItem()
        {
            return GetFactory().GetNewItem();
        }
    }
}
