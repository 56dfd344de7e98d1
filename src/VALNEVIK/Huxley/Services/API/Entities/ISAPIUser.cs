/*
 * Service-layer user: an aggregate root over the shared user contract that adds an optional
 * UserSince date.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIUser : IAggregateRoot, IUser
    {
        DateTime? UserSince { get; set; }
    }
}
