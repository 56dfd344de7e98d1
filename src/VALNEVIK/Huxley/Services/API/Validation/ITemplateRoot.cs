/*
 * Empty template root marker interface, with no members and no base interfaces.
 */
namespace VALNEVIK.Huxley.Services.API.Validation
{
    public interface ITemplateRoot
    {
    }
}
