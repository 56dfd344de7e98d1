/*
 * Bank feed transaction repository that sets one FeedTransactionStatus on an array of transaction
 * ids and checks whether bank feeds are set up.
 */
using VALNEVIK.Huxley.API.Services.BankFeeds;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IBankFeedTransactionRepository : IRepository<ISAPIBankFeedTransaction>
    {
        void UpdateStatus(IUnitOfWork uow, int[] bankFeedTransactionId, FeedTransactionStatus status);

        bool IsBankFeedsSetUp(IUnitOfWork uow);
    }
}
