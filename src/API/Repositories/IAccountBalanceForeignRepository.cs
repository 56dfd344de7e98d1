/*
 * Foreign account balance repository whose per-account lookup returns an IQueryable under a given
 * unit of work, rather than a single item.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IAccountBalanceForeignRepository: IRepository<ISAPIAccountBalanceForeign>
    {
        IQueryable<ISAPIAccountBalanceForeign> GetItemByAccountId(IUnitOfWork uow, int accountId);
    }
}
