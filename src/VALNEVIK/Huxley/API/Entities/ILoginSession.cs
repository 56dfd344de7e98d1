/*
 * Pairs a read-only session Guid with the read-only IUser it belongs to.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ILoginSession
    {
        Guid SessionId { get; }
        IUser User { get; }
    }
}
