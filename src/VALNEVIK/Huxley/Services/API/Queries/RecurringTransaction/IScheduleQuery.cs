/*
 * Empty schedule query contract, with no members and no base interfaces at all.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.RecurringTransaction
{
    public interface IScheduleQuery
    {
    }
}
