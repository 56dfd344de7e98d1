namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    using System.Collections.Generic;
    using System.Linq;
    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
    using VALNEVIK.Huxley.BusinessLayer.Aspects;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.DataAccessLayer.Data;
    using VALNEVIK.Huxley.Services.API.Entities;

    /// <summary>
    /// The inventory transaction repository.
    /// </summary>
    internal class InventoryTransactionRepository : Repository<ISAPIInventoryTransaction>,
        IInventoryTransactionRepository, ICombineAccounts
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InventoryTransactionRepository"/> class.
        /// </summary>
        /// <param name="profile">
        /// The profile.
        /// </param>
        protected InventoryTransactionRepository(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// The get transactions by event id.
        /// </summary>
        /// <param name="uow">
        /// The uow.
        /// </param>
        /// <param name="businessEventId">
        /// The business event id.
        /// </param>
        /// <returns>
        /// An array of inventory transactions.
        /// </returns>
        public IEnumerable<IInventoryTransaction> GetTransactionsByEventId(IUnitOfWork uow, int businessEventId)
        {
            // ToArray runs the query now, while the unit of work is live. Callers get a fixed
            // snapshot, and an empty array when the event has no transactions.
            return
                uow.GetTable<InventoryTransaction>(false)
                    .Where(i => i.BusinessEventId == businessEventId)
                    .ToArray();
        }

        /// <summary>
        /// The get transactions by event reversed id.
        /// </summary>
        /// <param name="uow">
        /// The uow.
        /// </param>
        /// <param name="reversedTransactionId">
        /// The reversed transaction id.
        /// </param>
        /// <returns>
        /// An array of inventory transactions.
        /// </returns>
        public IEnumerable<IInventoryTransaction> GetTransactionsByEventReversedTransactionId(IUnitOfWork uow, int reversedTransactionId)
        {
            // Materialized for the same reason as above. Only transactions that reverse the given
            // id are returned.
            return
                uow.GetTable<InventoryTransaction>(false)
                    .Where(i => i.ReversedTransactionId == reversedTransactionId)
                    .ToArray();
        }

        /// <summary>
        /// The combine accounts.
        /// </summary>
        /// <param name="unitOfWork">The unit of work.</param>
        /// <param name="accountPair">The account pair.</param>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Each account column is remapped in its own set update. This update moves every
            // asset-account reference from the secondary account to the primary one. It is an
            // explicit interface member, so it can only be called through ICombineAccounts.
            unitOfWork.UpdateSet<InventoryTransaction, InventoryTransaction>(_x => _x.AssetAccountId == accountPair.SecondaryAccountId, 
                new ColumnAssignment<InventoryTransaction, int?>(x => x.AssetAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
            // This update filters only on its own column, so running it before or after the asset
            // update gives the same result. A row whose asset and cost-of-sales columns both hold
            // the secondary id ends with both on the primary.
            unitOfWork.UpdateSet<InventoryTransaction, InventoryTransaction>(_x => _x.CostOfSalesAccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<InventoryTransaction, int?>(x => x.CostOfSalesAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
        }
    }
}
