/*
 * Supplies default IPersistable behaviour for database entities. The prepare hooks do nothing, and
 * each change list names only the entity itself: as an insert, as a delete, or, for update, not at
 * all. Overriding members can return larger lists or add preparation steps.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    using System;
    using System.Collections.Generic;

    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.DataAccessLayer.Utilities;

    [Serializable]
    public class DatabaseEntityBase : IPersistable
    {
        protected void CopyEntity(object source)
        {
            LinqEntityCopier.CopyValueTypes(this, source);
        }

        public virtual void PrepareForInsert()
        {
        }

        public virtual void PrepareForUpdate()
        {
        }

        public virtual void PrepareForDelete()
        {
        }

        public virtual IChangeList<IPersistable> GetChangeListForInsert()
        {
            // The entity goes in the first list with null for the second; GetChangeListForDelete
            // uses the reverse order.
            return new ChangeList<IPersistable>(new[] { this }, null);
        }

        public virtual IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return new ChangeList<IPersistable>();
        }

        public virtual IChangeList<IPersistable> GetChangeListForDelete()
        {
            return new ChangeList<IPersistable>(null, new[] { this });
        }

        public virtual IEnumerable<IPersistable> GetListForAttach()
        {
            return new[] { this };
        }
    }
}
