/*
 * Exposes one read of the company settings within a unit of work, typed as ICompanySettings.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICompanySettingsRepository : IRepository<ISAPICompanySettings>
    {
        ICompanySettings GetSettings(IUnitOfWork uow);
    }
}
