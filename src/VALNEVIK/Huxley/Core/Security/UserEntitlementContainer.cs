using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Security.Licensing;

namespace VALNEVIK.Huxley.Core.Security
{
    /// <summary>
    /// A user with the entitlements of the user's roles.
    /// </summary>
    public class UserEntitlementContainer : IUserEntitlementContainer
    {
        public IUser User { get; set; }

        public IEntitlement[] Entitlements { get; set; }
    }
}
