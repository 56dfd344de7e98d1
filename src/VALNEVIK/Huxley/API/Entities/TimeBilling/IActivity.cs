/*
 * Time billing activity; declares no members of its own here.
 */
namespace VALNEVIK.Huxley.API.Entities.TimeBilling
{
    public interface IActivity
    {
    }
}
