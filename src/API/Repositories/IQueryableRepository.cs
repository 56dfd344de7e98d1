/*
 * Lets a repository run an executable query over its aggregate type within a caller's unit of
 * work.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IQueryableRepository<T> where T : IAggregateRoot
    {
        System.Collections.Generic.IEnumerable<T> GetItems(IUnitOfWork ds, IExecutableQuery<T> query);
    }
}
