/*
 * Declares getting a unit of work for a connection, read-only or not.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public interface IUnitOfWorkProvider
    {
        IUnitOfWork GetUnitOfWork(IConnection connection, bool isReadOnly);
    }
}
