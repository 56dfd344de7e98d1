using System;
using System.Collections;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// A mapped table of the context, reached by entity type rather than by a typed set: inserts,
    /// deletes and attaches are queued in the context's change tracker and saved with its next
    /// submit.
    /// </summary>
    public class PersistentTable : IEFCoreTable
    {
        public PersistentTable(DbContext context, bool readOnly)
        {
            if (context == null) throw new ArgumentNullException("context");

            Context = context;
            ReadOnly = readOnly;
        }

        public DbContext Context { get; private set; }

        public bool ReadOnly { get; private set; }

        /// <summary>
        /// Queues the entity, and the untracked entities it reaches, as new rows. As with an
        /// identity column in the original data layer, a store-generated key is never sent on
        /// insert: a key value copied from another row (a duplicated event and its lines) is
        /// dropped, so the row gets the store's next key.
        /// </summary>
        public void InsertOnSubmit(object entity)
        {
            if (entity == null) throw new ArgumentNullException("entity");

            if (Context.Entry(entity).State != EntityState.Detached)
            {
                Context.Add(entity);
                return;
            }

            Context.ChangeTracker.TrackGraph(entity, node =>
            {
                foreach (var key in node.Entry.Metadata.FindPrimaryKey()?.Properties ?? Enumerable.Empty<IProperty>())
                {
                    if (key.ValueGenerated == ValueGenerated.OnAdd && key.ClrType.IsValueType)
                        node.Entry.Property(key.Name).CurrentValue = Activator.CreateInstance(key.ClrType);
                }
                node.Entry.State = EntityState.Added;
            });
        }

        public void InsertAllOnSubmit(IEnumerable entities)
        {
            if (entities == null) throw new ArgumentNullException("entities");

            foreach (var entity in entities.Cast<object>().ToList())
                InsertOnSubmit(entity);
        }

        public void DeleteOnSubmit(object entity)
        {
            if (entity == null) throw new ArgumentNullException("entity");

            Context.Remove(entity);
        }

        public void DeleteAllOnSubmit(IEnumerable entities)
        {
            if (entities == null) throw new ArgumentNullException("entities");

            Context.RemoveRange(entities.Cast<object>().ToList());
        }

        /// <summary>
        /// Starts tracking the entity (and the entities it reaches) as they are: unchanged where the
        /// key is set, added where not. Throws InvalidOperationException when another instance with
        /// the same key is tracked already.
        /// </summary>
        public void Attach(object entity)
        {
            Attach(entity, false);
        }

        public void Attach(object entity, bool asModified)
        {
            if (entity == null) throw new ArgumentNullException("entity");

            var entry = Context.Attach(entity);
            if (asModified)
                entry.State = EntityState.Modified;
        }

        public void AttachAll(IEnumerable entities, bool asModified)
        {
            if (entities == null) throw new ArgumentNullException("entities");

            foreach (var entity in entities.Cast<object>().ToList())
            {
                Attach(entity, asModified);
            }
        }
    }
}
