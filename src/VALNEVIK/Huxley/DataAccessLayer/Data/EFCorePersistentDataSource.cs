/*
 * Exposes one entity set as a queryable table of the context. The constructor builds the query
 * once: when a load invoker is given, the set's expression is re-rooted on a
 * LoadInvokingQueryProvider so each returned entity goes through the invoker, and the eager-load
 * includes for TEntity are then applied on top. Expression, Provider and enumeration all forward
 * to that stored query, so LINQ operators composed on this source keep both. Inserts, deletes and
 * attaches go to PersistentTable and wait for the context's next submit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Query.Internal;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// A table of the context: as a query, the entity set with the eager-load configuration's
    /// includes for the entity type applied; as a table, inserts, deletes and attaches that are
    /// saved with the context's next submit.
    /// </summary>
    public class EFCorePersistentDataSource<TEntity> : PersistentTable, IEFCoreDataSource<TEntity> where TEntity : class
    {
        private readonly IQueryable<TEntity> _query;

        public EFCorePersistentDataSource(DbContext context, DbSet<TEntity> set, ILoadInvoker loadInvoker, bool readOnly,
            EagerLoadConfiguration eagerLoadConfiguration)
            : base(context, readOnly)
        {
            if (set == null) throw new ArgumentNullException("set");

            LoadInvoker = loadInvoker;
            EagerLoadConfiguration = eagerLoadConfiguration;
            // The entities the query returns run OnLoaded through the load invoker.
            var query = loadInvoker == null ? set
                : new LoadInvokingQueryProvider(context.GetService<IQueryCompiler>(), loadInvoker).CreateQuery<TEntity>(((IQueryable)set).Expression);
            // Includes are applied after the provider swap, so the Include calls are built by the
            // load-invoking provider and keep it.
            _query = eagerLoadConfiguration == null ? query : eagerLoadConfiguration.Apply<TEntity>(query);
        }

        public ILoadInvoker LoadInvoker { get; private set; }

        public EagerLoadConfiguration EagerLoadConfiguration { get; private set; }

        public Type ElementType
        {
            get { return typeof(TEntity); }
        }

        public Expression Expression
        {
            get { return _query.Expression; }
        }

        public IQueryProvider Provider
        {
            get { return _query.Provider; }
        }

        /// <summary>
        /// The base prefix is required: without it the call would bind to this more specific
        /// TEntity overload again and recurse without end.
        /// </summary>
        public void InsertOnSubmit(TEntity entity)
        {
            base.InsertOnSubmit(entity);
        }

        public void DeleteOnSubmit(TEntity entity)
        {
            base.DeleteOnSubmit(entity);
        }

        public void DeleteAllOnSubmit(IEnumerable<TEntity> entities)
        {
            base.DeleteAllOnSubmit(entities);
        }

        public void Attach(TEntity entity)
        {
            base.Attach(entity);
        }

        /// <summary>
        /// Enumerating runs the stored query, so even an uncomposed source gets the includes and
        /// the load hook.
        /// </summary>
        public IEnumerator<TEntity> GetEnumerator()
        {
            return _query.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
