/*
 * An empty interface: it declares no members of its own.
 */
namespace VALNEVIK.Huxley.API
{
    public interface IFormTemplateSettingsManager
    {
    }
}
