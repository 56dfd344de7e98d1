/*
 * An empty interface: it declares no members for implementers to provide.
 */
namespace VALNEVIK.Huxley.API.ApplicationServices.Container
{
    public interface IServiceFactoryManager
    {
    }
}
