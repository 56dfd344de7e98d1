/*
 * Hands out summary data contexts as units of work for a connection, with caching on and the
 * default eager-load configuration.
 */
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public class UnitOfWorkProvider : IUnitOfWorkProvider
    {
        public IUnitOfWork GetUnitOfWork(IConnection connection, bool isReadOnly)
        {
            return DataContextFactory.GetSummaryDataContext(connection, isReadOnly, true);
        }
    }
}
