/*
 * Wraps a set of Entity Framework Core change-tracker entries and splits them by state into the
 * entity objects being added, modified and deleted. Each property filters the stored entries
 * afresh and materializes a new list, so it reflects the entries' states at the moment it is read.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.API.Core
{
    public class ChangeSet
    {
        private readonly IEnumerable<EntityEntry> _entries;
        public ChangeSet(IEnumerable<EntityEntry> entries)
        {
            // A null sequence is rejected up front, since every property enumerates _entries.
            if (null == entries)
                throw new HuxleyApplicationException(ExceptionCodes.ArgumentNull, "entries", null);

            _entries = entries;
        }

        public IEnumerable<object> Inserts
        {
            // Entries in Unchanged or Detached state appear in none of the three lists.
            get { return _entries.Where(x => x.State == Microsoft.EntityFrameworkCore.EntityState.Added).Select(x => x.Entity).ToList(); }
        }
        public IEnumerable<object> Updates
        {
            get { return _entries.Where(x => x.State == Microsoft.EntityFrameworkCore.EntityState.Modified).Select(x => x.Entity).ToList(); }
        }
        public IEnumerable<object> Deletes
        {
            get { return _entries.Where(x => x.State == Microsoft.EntityFrameworkCore.EntityState.Deleted).Select(x => x.Entity).ToList(); }
        }
    }
}
