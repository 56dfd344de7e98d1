/*
 * Empty journal transaction query contract, with no members and no base interfaces.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.JournalTransaction
{
    public interface IJournalTransactionQuery
    {
    }
}
