/*
 * Declares the repository for form template settings. It finds settings by template name or
 * returns the default template's settings, both through a unit of work.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Forms;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IFormTemplateSettingsRepository : IRepository<ISAPIFormTemplateSettings>, IRepositoryBase
    {
        ISAPIFormTemplateSettings GetFormTemplateSettingsByTemplateName(IUnitOfWork uow, string templateName);
        ISAPIFormTemplateSettings GetDefaultTemplateSettings(IUnitOfWork uow);
    }
}
