/*
 * Adds an existence check over an executable query to the periodic value repository for category
 * balances keyed by CategoryBalanceKey.
 */
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICategoryBalanceRepository : IPeriodicValueRepository<ISAPICategoryBalance, CategoryBalanceKey>
    {
        bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPICategoryBalance> query);
    }
}
