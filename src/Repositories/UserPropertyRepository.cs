/*
 * Stores named properties per user. Typed values (int, string, bool, DateTime, float) are created
 * through the matching factory methods, inserts go straight to the UserProperty table, and lookups
 * match names where CompareTo returns zero. DeleteByUser removes all of a user's properties and
 * submits them in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using DataHandling = VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class UserPropertyRepository : Repository<ISAPIUserProperty>, IUserPropertyRepository
    {
        public UserPropertyRepository(IProductProfile profile) : base(profile)
		{
		}

		public override void Insert(IUnitOfWork uow, ISAPIUserProperty aggregate)
		{
            ((IEFCoreTable)uow.GetTable<UserProperty>()).InsertOnSubmit(aggregate);
		}

        public IUserProperty GetPropertyByName(IUnitOfWork uow, string name)
        {
            // Matches the name across all users and returns the first hit or null; when several
            // users share a name, no ordering here fixes which one comes back.
            return uow.GetTable<UserProperty>().Where(up => up.Name.CompareTo(name) == 0).FirstOrDefault();
        }

        public IUserProperty GetPropertyByUserAndName(IUnitOfWork uow, int userId, string name)
        {
            return uow.GetTable<UserProperty>().Where(up => up.UserId == userId && up.Name.CompareTo(name) == 0).FirstOrDefault();
        }

        public IEnumerable<IUserProperty> GetAllProperties(IUnitOfWork uow, int userId)
        {
            // Returns an unexecuted query, so each enumeration reads the table again.
            return uow.GetTable<UserProperty>().Where(up => up.UserId == userId);
        }


        /// <summary>
        /// Each GetNewUserProperty method passes name, user id and value unchanged to the factory
        /// method of the same type.
        /// </summary>
        public IUserPropertyInt GetNewUserPropertyInt(IUnitOfWork uow, string name, int userId, int value)
        {
            return ((IUserPropertyFactory)GetFactory()).GetNewUserPropertyInt(name, userId, value);
        }

        public IUserPropertyString GetNewUserPropertyString(IUnitOfWork uow, string name, int userId, string value)
        {
            return ((IUserPropertyFactory)GetFactory()).GetNewUserPropertyString(name, userId, value);
        }

        public IUserPropertyBool GetNewUserPropertyBool(IUnitOfWork uow, string name, int userId, bool value)
        {
            return ((IUserPropertyFactory)GetFactory()).GetNewUserPropertyBool(name, userId, value);
        }
                
        public IUserPropertyDateTime GetNewUserPropertyDateTime(IUnitOfWork uow, string name, int userId, DateTime value)
        {
            return ((IUserPropertyFactory)GetFactory()).GetNewUserPropertyDateTime(name, userId, value);
        }
        
        public IUserPropertyFloat GetNewUserPropertyFloat(IUnitOfWork uow, string name, int userId, float value)
        {
            return ((IUserPropertyFactory)GetFactory()).GetNewUserPropertyFloat(name, userId, value);
        }

        public void DeleteByUser(IUnitOfWork uow, int userId)
        {
            // ToList loads the rows first, so Delete can run for each one without altering the
            // query being enumerated.
            var userProperties = uow.GetTable<UserProperty>().Where(_ => _.UserId == userId).ToList();

            // With no rows, returning early also skips SubmitChanges.
            if (!userProperties.Any())
                return;

            foreach (var userProperty in userProperties)
                Delete(uow, userProperty);

            // Submitted once, after every delete has been issued, so the user's properties are
            // sent together.
            uow.SubmitChanges();
        }
    }
}
