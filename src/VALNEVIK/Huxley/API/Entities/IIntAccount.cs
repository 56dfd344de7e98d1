/*
 * Extends IAccount without declaring any members of its own.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IIntAccount : IAccount
    {
    }
}
