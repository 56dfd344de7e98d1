/*
 * Reads and stores per-user preferences. When a user has no stored row, it gives back a fresh
 * factory-made item. It also reads the stored change counter so that a later save can be checked
 * against it.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class UserPreferencesRepository : Repository<ISAPIUserPreferences>, IUserPreferencesRepository
    {
        public UserPreferencesRepository(IProductProfile profile) : base(profile)
        {
        }

        public IUserPreferences GetPreferences(IUnitOfWork uow, int userId)
        {
            // SingleOrDefault throws if a user has more than one row.
            ISAPIUserPreferences returnPreferences = uow.GetTable<UserPreferences>().SingleOrDefault(s => s.UserRecordId == userId);

            if (returnPreferences == null)
            {
                var factory = (IUserPreferencesFactory) GetFactory();
                // The new item is not saved here.
                returnPreferences = factory.GetNewItem(userId);
            }

            return returnPreferences;
        }

        /// <summary>
        /// For optimistic concurrency to work, get the user preferences' current Change Ctr in the original transaction.
        /// </summary>
        public ulong GetPreferenceRowVersion(IUnitOfWork uow, int userId)
        {
            var table = uow.GetTable<UserPreferences>();
            var preferenceChangeCtrBytes =
                table.Where(pref => pref.UserRecordId == userId).Select(pref => pref.ChangeCtr).SingleOrDefault();
            // No row for the user, or an empty counter, reads as 0.
            if (preferenceChangeCtrBytes == null || preferenceChangeCtrBytes.Length == 0)
            {
                return 0;
            }

            return preferenceChangeCtrBytes.ToUlong();
        }

        /// <summary>
        /// Only queues the row on the table for insertion; nothing is written until changes are
        /// submitted.
        /// </summary>
        public override void Insert(IUnitOfWork uow, ISAPIUserPreferences aggregate)
        {
            ((IEFCoreTable)uow.GetTable<UserPreferences>()).InsertOnSubmit(aggregate);
        }
    }
}
