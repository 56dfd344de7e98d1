using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Queries.CardRegister;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.VersionIndependent.Utilities.Logging;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// This is a repository for CardRegister
    /// </summary>
    public class CardRegisterRepository : PeriodicValueRepository<ISAPICardRegister, CardRegister, CardRegisterKey>, ICardRegisterRepository
    {
        internal CardRegisterRepository(IProductProfile productProfile)
            : base(productProfile)
        {
        }

        #region Repository Methods
        #region Protected Retrieval Methods
        protected override IQueryable<CardRegister> GetByKeyQuery(IUnitOfWork uow, CardRegisterKey key)
        {
            // The month is converted outside the expression so the query compares against a plain
            // int column value.
            var monthInInt = (int)key.Month;
            var entityQuery = uow.GetTable<CardRegister>(/*require readonly*/false)
                .Where(item => item.CardId == key.CardId && item.Year == key.Year && item.Month == monthInInt);
            return entityQuery;
        }
        #endregion
        #region Public Methods
        public override ISAPICardRegister GetNewItem(CardRegisterKey key)
        {
            return ((ICardRegisterFactory)GetFactory()).GetNewItem(key.CardId, key.Year, key.Month);
        }
        #endregion

        #endregion
        #region Protected Methods
        protected override IEnumerable<ISAPICardRegister> GetItemsByKey(IUnitOfWork ds, CardRegisterKey key)
        {
            var entityQuery = ds.GetTable<CardRegister>(/*require readonly*/false)
                .Where(item => item.CardId == key.CardId && item.Year == key.Year && item.Month == (int)key.Month);
            return entityQuery;
        }
        #region Cache Management Methods

        #endregion Cache Management Methods
        #endregion

        public IEnumerable<ISAPICardRegister> GetItemByCardId(IUnitOfWork uow, int cardId)
        {
            var entityQuery = uow.GetTable<CardRegister>(/*require readonly*/false)
                .Where(item => item.CardId == cardId);
            return entityQuery;

        }

        #region Bulk Operations
        
        /// <summary>
        /// Attempts to retrieve CardRegister items in bulk with one query.
        /// </summary>
        /// <param name="companyFile">The company file context</param>
        /// <param name="keys">The collection of keys to retrieve</param>
        /// <returns>Collection of CardRegister items if successful, null if bulk operation fails</returns>
        public IEnumerable<ICardRegister> TryGetItemsBulk(ISAPICompanyFile companyFile, IList<CardRegisterKey> keys)
        {
            // Any failure, whether opening the connection, fetching or converting, is logged and
            // turned into a null result, so callers must treat null as "bulk path unavailable" and
            // not as an empty set.
            try
            {
                using (var uow = companyFile.GetNewUnitOfWork(true))
                {
                    // Rows of the requested cards are fetched in one query; only those whose
                    // CardId, Year and Month equal a requested key are kept.
                    var cardIds = keys.Select(key => key.CardId).Distinct().ToList();
                    var foundItems = uow.GetTable<CardRegister>()
                        .Where(item => cardIds.Contains(item.CardId))
                        .AsEnumerable()
                        .Where(item => keys.Any(key => key.CardId == item.CardId && key.Year == item.Year && (int)key.Month == item.Month))
                        .Cast<ICardRegister>()
                        .ToList();

                    // Create missing items using GetNewItem method
                    CreateMissingItems(keys, foundItems);

                    return foundItems; // Return all items (found + created missing)
                }
            }
            catch (Exception ex)
            {
                // Log the exception but don't throw - allow graceful fallback
                
                Logger.ErrorException("CardRegister bulk query failed", ex);
                return null; // Return null to indicate bulk operation failed
            }
        }

        /// <summary>
        /// Creates missing items using the original GetNewItem method that matches iterative behavior
        /// </summary>
        private void CreateMissingItems(IList<CardRegisterKey> requestedKeys, List<ICardRegister> foundItems)
        {
            // Keys are matched with List.Contains, so missing-key detection relies on the key
            // type's equality; with default reference equality every requested key would look
            // missing and a blank item would be added beside each fetched row.
            var foundKeys = foundItems.Select(item => item.GetKey()).ToList();
            // A key requested twice and not stored appears twice here and so gets two blank items;
            // the check is a linear scan per key, so cost grows with keys times found items.
            var missingKeys = requestedKeys.Where(key => !foundKeys.Contains(key)).ToList();
            
            // Only create missing items if there are any - this ensures identical behavior to iterative calls
            foreach (var missingKey in missingKeys)
            {
                // A failure creating one blank item is swallowed so the remaining keys are still
                // filled; that key is then simply absent from the result.
                try
                {
                    // Call the original GetNewItem method exactly as iterative calls would
                    var newItem = GetNewItem(missingKey);
                    // Null results from the factory are dropped rather than added, so the result
                    // can hold fewer items than keys requested.
                    if (newItem != null)
                    {
                        foundItems.Add(newItem);
                    }
                }
                catch
                {
                    // Continue even if individual item creation fails - matches iterative behavior
                }
            }
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        #endregion
    }
}
