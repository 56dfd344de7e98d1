using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// The related records a session loads together with each entity type: per type a list of
    /// include steps (q =&gt; q.Include(...)) that every query of that type gets.
    /// </summary>
    public abstract class EagerLoadConfiguration
    {
        private readonly Dictionary<Type, List<Delegate>> _includes = new Dictionary<Type, List<Delegate>>();

        protected EagerLoadConfiguration()
        {
        }

        /// <summary>
        /// Registers include steps applied to every query of T the session runs; steps registered
        /// for a base type do not apply to queries of a derived type.
        /// </summary>
        protected void RegisterIncludes<T>(Func<IQueryable<T>, IQueryable<T>> includes) where T : class
        {
            if (includes == null) throw new ArgumentNullException("includes");

            if (!_includes.TryGetValue(typeof(T), out var list))
                _includes[typeof(T)] = list = new List<Delegate>();
            list.Add(includes);
        }

        /// <summary>
        /// The query with the include steps registered for T, in the order registered; a type with
        /// none registered is returned as it is.
        /// </summary>
        public IQueryable<T> Apply<T>(IQueryable<T> query) where T : class
        {
            if (query == null) throw new ArgumentNullException("query");

            if (!_includes.TryGetValue(typeof(T), out var list))
                return query;

            foreach (Func<IQueryable<T>, IQueryable<T>> include in list)
            {
                query = include(query);
            }
            return query;
        }
    }
}
