/*
 * Looks up form template settings by template name or by the default flag, using the unit of
 * work's table.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class FormTemplateSettingsRepository : Repository<ISAPIFormTemplateSettings>,
        IFormTemplateSettingsRepository
    {
        
        public FormTemplateSettingsRepository(IProductProfile profile) : base(profile)
        {}

        public ISAPIFormTemplateSettings GetFormTemplateSettingsByTemplateName(IUnitOfWork uow, string templateName )
        {
            // The name must match exactly; no match returns null, and more than one row with that
            // name throws.
            return uow.GetTable<FormTemplateSettings>(false).SingleOrDefault(t => t.TemplateName.Equals(templateName));
        }

        public ISAPIFormTemplateSettings GetDefaultTemplateSettings(IUnitOfWork uow)
        {
            // At most one row may be flagged as default, since two would make SingleOrDefault
            // throw; none returns null.
            return uow.GetTable<FormTemplateSettings>(false)
                .SingleOrDefault(t => t.IsDefault == true);
        }
    }
}
