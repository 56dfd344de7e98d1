/*
 * Creates user preference entities tied to a user. The class has no static registration and relies
 * on the base's parameterless GetNewItem. Its own overload then sets the owning user id on the
 * result.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class UserPreferencesFactory : AggregateFactory<ISAPIUserPreferences, UserPreferences>,
        IUserPreferencesFactory
    {
        public UserPreferencesFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Builds through the base GetNewItem and then stores userId as UserRecordId.
        /// </summary>
        public ISAPIUserPreferences GetNewItem(int userId)
        {
            // The cast is needed to reach UserRecordId on the concrete class. If the base returned
            // any other type, C# would throw InvalidCastException here.
            var item = (UserPreferences)GetNewItem();

            item.UserRecordId = userId;

            return item;
        }
    }
}
