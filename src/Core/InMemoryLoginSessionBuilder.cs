/*
 * Creates an in-memory login session for a user, with a fresh session identifier and the current
 * time as its creation time.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public class InMemoryLoginSessionBuilder : IInMemoryLoginSessionBuilder
    {
        public ILoginSession CreateInMemoryLoginSession(IUser user)
        {
            return new InMemoryLoginSession(user);
        }
    }
}
