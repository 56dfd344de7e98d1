/*
 * Account identifier sequence repository that issues new sequence numbers and fetches the sequence
 * for one account within a unit of work.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IAccountIdentifierSequenceRepository : IRepository<ISAPIAccountIdentifierSequence>
    {
        /// <summary>
        /// Unlike the account lookup, this member takes no unit of work.
        /// </summary>
        ISAPISequenceNumber GetNewSequenceNumber();
        ISAPIAccountIdentifierSequence GetItemByAccountId(IUnitOfWork uow, int accountId);
    }
}
