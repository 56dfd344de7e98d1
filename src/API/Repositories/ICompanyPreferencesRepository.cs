/*
 * Gives one preferences read per unit of work, returned as ICompanyPreferences rather than the
 * repository's entity type.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICompanyPreferencesRepository: IRepository<ISAPICompanyPreferences>
    {
        ICompanyPreferences GetPreferences(IUnitOfWork uow);
    }
}
