/*
 * An empty contract that declares no members for implementers to provide.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICompanySettings
    {
    }
}
