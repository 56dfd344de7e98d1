/*
 * Creates user entities by registering User as the concrete class for IUser and adding an overload
 * that sets the user name and whether the user is a system user.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class UserFactory : AggregateFactory<ISAPIUser, User>,
        IUserFactory
    {
        public UserFactory(IProductProfile profile)
            : base(profile)
        { }

        static UserFactory()
        {
            RegisterType(typeof(IUser), typeof(User));
        }

        /// <summary>
        /// Builds on the parameterless GetNewItem and casts its result to User. Because
        /// asSystemUser defaults to false, callers get an ordinary user unless they pass true.
        /// </summary>
        public ISAPIUser GetNewItem(string userName, bool asSystemUser = false)
        {
            var entity = (User)GetNewItem();
            entity.UserName = userName;
            entity.IsSystem = asSystemUser;
            return entity;
        }
    }
}
