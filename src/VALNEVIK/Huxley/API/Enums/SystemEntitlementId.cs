namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// Identifier of a system entitlement (a permission a role can hold), as stored in
    /// RoleEntitlement.EntitlementId; the values come from the company file's entitlement list.
    /// </summary>
    public enum SystemEntitlementId
    {
    }
}
