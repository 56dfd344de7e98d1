/*
 * Empty job cache query contract, with no members and no base interfaces.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.JobCache
{
    public interface IJobCacheQuery
    {
    }
}
