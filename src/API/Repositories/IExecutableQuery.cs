/*
 * Describes a query object that a repository applies to its IQueryable source, yielding the
 * matching rows, their count, or whether any row matches.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IExecutableQuery<T> where T : IAggregateRoot
    {
        IEnumerable<T> DoQuery(IQueryable<T> source);
        int DoQueryCount(IQueryable<T> source);
        bool DoQueryAny(IQueryable<T> source);
    }
}
