/*
 * A user business object that is also a .NET IIdentity, exposing a read-only user name and a list
 * of role ids.
 */
using System.Collections.Generic;
using System.Security.Principal;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IUser : IBusinessObject, IIdentity
    {
        string UserName { get; }
        IList<int> RoleIds { get; }
    }
}
