/*
 * The entitlement type IRoleService returns for roles; it declares no members.
 */
namespace VALNEVIK.Huxley.API.Security.Licensing
{
    public interface IEntitlement
    {
    }
}
