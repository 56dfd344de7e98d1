/*
 * Keeps a login session in memory with an identifier, creation and last-access times, and a user
 * that is marked authenticated only when first read.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public class InMemoryLoginSession : ILoginSession
    {
        public Guid SessionId
        {
            get;
        }

        private readonly Lazy<IUser> _user;

        public DateTime Created
        {
            get;
        }

        public DateTime? LastAccessed { get; set; }

        public InMemoryLoginSession(IUser user)
        {
            SessionId = Guid.NewGuid();
            // The user must be the concrete User type; the cast runs on first access to User, not
            // here, and Lazy runs it once.
            _user = new Lazy<IUser>(() =>
            {
                ((User)user).SetAuthenticated(true);
                return user;
            });
            Created = VALNEVIK.Huxley.Utilities.DateUtility.NowForServices();
            LastAccessed = Created;
        }

        /// <summary>
        /// Rebuilds a stored session; getUser isn't called until User is first read.
        /// </summary>
        public InMemoryLoginSession(Guid sessionId, Func<IUser> getUser, DateTime created, DateTime lastAccessed)
        {
            SessionId = sessionId;
            _user = new Lazy<IUser>(() =>
            {
                var usr = getUser();
                ((User)usr).SetAuthenticated(true);
                return usr;
            });
            Created = created;
            LastAccessed = lastAccessed;
        }

        public IUser User => _user.Value;

        /// <summary>
        /// A cleared LastAccessed reads as DateTime.MinValue.
        /// </summary>
        public DateTime LastHeartbeat => LastAccessed ?? DateTime.MinValue;
    }
}
