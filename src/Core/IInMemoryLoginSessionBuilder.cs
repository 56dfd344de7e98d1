/*
 * Declares building an in-memory login session for a given user.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public interface IInMemoryLoginSessionBuilder
    {
        ILoginSession CreateInMemoryLoginSession(IUser user);
    }
}
