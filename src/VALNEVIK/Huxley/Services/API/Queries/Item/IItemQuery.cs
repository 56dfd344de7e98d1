/*
 * Empty item query contract, with no members and no base interfaces at all.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.Item
{
    public interface IItemQuery
    {
    }
}
