using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    public interface IEntityEntryState
    {
        /// <summary>
        /// The tracked entry of the same table and id as the given entity, or null.
        /// </summary>
        EntityEntry GetEntityEntryByTypeAndId(object entity);
    }
}
