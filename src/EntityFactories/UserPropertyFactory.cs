/*
 * Creates user property aggregates through the inherited generic factory and adds typed creation
 * methods for integer, string, boolean, date-time and float properties. Each of these methods
 * takes a property name, a user id and a value of the matching type, and returns the corresponding
 * concrete property object.
 */
using System;

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class UserPropertyFactory : AggregateFactory<ISAPIUserProperty, UserProperty>,
                                        IUserPropertyFactory
    {
        #region Construction

        public UserPropertyFactory(IProductProfile profile)
            : base(profile)
        {
        }

        #endregion

        #region IUserPropertyFactory Members

        /// <summary>
        /// Each typed method passes its arguments straight to the matching concrete constructor; no
        /// checks on name, user id or value are made here.
        /// </summary>
        public IUserPropertyInt GetNewUserPropertyInt(string name, Int32 userId, Int32 value)
        {
            return new UserPropertyInt(name, userId, value);
        }

        public IUserPropertyString GetNewUserPropertyString(string name, Int32 userId, string value)
        {
            return new UserPropertyString(name, userId, value);
        }

        public IUserPropertyBool GetNewUserPropertyBool(string name, Int32 userId, Boolean value)
        {
            return new UserPropertyBool(name, userId, value);
        }

        public IUserPropertyDateTime GetNewUserPropertyDateTime(string name, Int32 userId, DateTime value)
        {
            return new UserPropertyDateTime(name, userId, value);
        }

        /// <summary>
        /// Float values keep single precision, unlike the decimal fields used elsewhere in these
        /// factories.
        /// </summary>
        public IUserPropertyFloat GetNewUserPropertyFloat(string name, Int32 userId, float value)
        {
            return new UserPropertyFloat(name, userId, value);
        }
        #endregion
    }
}
