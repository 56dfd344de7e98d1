using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Security.Licensing
{
    /// <summary>
    /// A user with the entitlements of the user's roles.
    /// </summary>
    public interface IUserEntitlementContainer
    {
        IUser User { get; }
        IEntitlement[] Entitlements { get; }
    }
}
