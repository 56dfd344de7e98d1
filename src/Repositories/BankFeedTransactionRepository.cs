using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Linq;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Services.BankFeeds;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class BankFeedTransactionRepository : Repository<ISAPIBankFeedTransaction>, IBankFeedTransactionRepository
    {
        public BankFeedTransactionRepository(IProductProfile profile)
            : base(profile) { }

        /// <summary>
        /// Sets every bank-feed transaction whose RecordID is in the array to the given status. Ids
        /// with no matching row are ignored, and an empty array changes nothing.
        /// </summary>
        public void UpdateStatus(IUnitOfWork uow, int[] bankFeedTransactionId, FeedTransactionStatus status)
        {
            // The query filters on the supplied ids, so the id array is split into blocks and each
            // block is sent as its own Contains filter.
            foreach (var block in bankFeedTransactionId.Split(uow.ParameterBlockSize))
            {
                var transactions = (from t in uow.GetTable<BankFeedTransaction>()
                                    where block.Contains(t.RecordID)
                                    select t);

                foreach (var transaction in transactions)
                {
                    // The status is stored as its integer enum value. Nothing is saved here; the
                    // change only takes effect when the unit of work commits it.
                    transaction.Status = (int) status;
                }
            }
        }

        /// <summary>
        /// Bank feeds are set up once a bank feed account is linked to an account of the file.
        /// </summary>
        public bool IsBankFeedsSetUp(IUnitOfWork uow)
        {
            return uow.GetTable<BankFeedAccount>().Any(a => a.AccountId != null);
        }
    }
}
