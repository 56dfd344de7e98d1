using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Security.Licensing;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Stands in for the host's entitlement: a permission the user's roles hold.
    /// </summary>
    public class Entitlement : IEntitlement
    {
        public Entitlement(SystemEntitlementId id, bool isReadOnly)
        {
            Id = id;
            IsReadOnly = isReadOnly;
        }

        public SystemEntitlementId Id { get; }

        public bool IsReadOnly { get; }
    }
}
