/*
 * Stores and queries tax codes and their links to collected and paid accounts, cards, transactions
 * and consolidated codes, mostly by delegating to managers or querying unit-of-work tables.
 * Insert, Update and Delete each run a preparation step before the base repository call. Inserts
 * add consolidated links and set the calculation method, updates recompute the calculation method,
 * and deletes first remove consolidated links that reference the code. The calculation method is a
 * string chosen from the code type, and for a consolidated code from the methods already stored on
 * its children. The combine methods move rows from a secondary account, card or tax code to the
 * primary one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities;
using System.Diagnostics.CodeAnalysis;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class TaxCodeRepository : Repository<ISAPITaxCode>, ITaxCodeRepository, ICombineAccounts, ICombineCards, ICombineTaxCodes
	{
		internal TaxCodeRepository(IProductProfile profile) : base(profile)
		{
		}

		#region ITaxCodeRepository

		public IEnumerable<ISAPITaxCode> GetTaxCodesByCard(IUnitOfWork uow, int cardId)
		{
			return ((ITaxCodeManager)GetManager(uow)).GetTaxCodesByCard(cardId);
		}

		public IEnumerable<ISAPITaxCodeCollectedAccount> GetTaxCodeCollectedAccountsByAccount(IUnitOfWork uow, int accountId)
		{
			var taxCodeCollectedAccountManager = ManagerFactory.GetTaxCodeCollectedAccountManager(uow);
			return taxCodeCollectedAccountManager.GetItemsByAccount(accountId);
		}

		public bool HasTaxCodeCollectedAccountsReferencedByAccountId(IUnitOfWork uow, int accountId)
		{
			var taxCodeCollectedAccountManager = ManagerFactory.GetTaxCodeCollectedAccountManager(uow);
			return taxCodeCollectedAccountManager.HasAnyItemsByAccount(accountId);
		}

		public IEnumerable<ISAPITaxCodeCollectedAccount> GetTaxCodeCollectedAccountsByTaxCode(IUnitOfWork uow, int taxCodeId)
		{
			var taxCodeCollectedAccountManager = ManagerFactory.GetTaxCodeCollectedAccountManager(uow);
			return taxCodeCollectedAccountManager.GetItemsByTaxCode(taxCodeId);
		}

		public IEnumerable<ISAPITaxCodePaidAccount> GetTaxCodePaidAccountsByAccount(IUnitOfWork uow, int accountId)
		{
			var taxCodePaidAccountManager = ManagerFactory.GetTaxCodePaidAccountManager(uow);
			return taxCodePaidAccountManager.GetItemsByAccount(accountId);
		}

		public IEnumerable<ISAPITaxCodePaidAccount> GetTaxCodePaidAccountsByTaxCode(IUnitOfWork uow, int taxCodeId)
		{
			var taxCodePaidAccountManager = ManagerFactory.GetTaxCodePaidAccountManager(uow);
			return taxCodePaidAccountManager.GetItemsByTaxCode(taxCodeId);
		}

		public bool HasTaxCodePaidAccountsReferencedByAccountId(IUnitOfWork uow, int accountId)
		{
			var taxCodePaidAccountManager = ManagerFactory.GetTaxCodePaidAccountManager(uow);
			return taxCodePaidAccountManager.HasAnyItemsByAccount(accountId);
		}

		public bool IsTaxCodeUsedOnTransaction(IUnitOfWork uow, int taxCodeId)
		{
			var taxableAmounts = uow.GetTable<TaxTransaction>();
			return taxableAmounts.Any(tt => tt.TaxCodeId == taxCodeId);
		}

		public bool IsTaxCodeUsedOnConsolidatedAndConsolidatedUsedOnTransaction(IUnitOfWork uow, int taxCodeId)
		{
			// The consolidated codes that hold this code as an element; true when any of them has
			// a tax transaction.
			var consolidatedIds = uow.GetTable<ConsolidatedTaxCode>()
				.Where(c => c.TaxCodeElementRecordId == taxCodeId && c.TaxCodeOwnerRecordId != null)
				.Select(c => c.TaxCodeOwnerRecordId.Value)
				.ToList();

			// The Any check skips the transaction query when no consolidated code holds this one.
			// The owner ids are materialized first, so the second query tests membership against a
			// plain list.
			return consolidatedIds.Any() && uow.GetTable<TaxTransaction>().Any(tt => consolidatedIds.Contains(tt.TaxCodeId));
		}

		public TaxCodeType GetTaxCodeTypeByTaxCodeId(IUnitOfWork uow, int taxCodeId)
		{
			var taxCode = uow.GetTable<TaxCode>().FirstOrDefault(t => t.RecordID == taxCodeId);
			// When no tax code has the id, -1 cast to TaxCodeType is returned instead of null, so
			// callers must compare against that value.
			return taxCode != null ? (TaxCodeType)taxCode.TaxCodeType : (TaxCodeType)(-1);
		}

		#region ITaxCodeRepository Implementations

		public IEnumerable<ISAPITaxCode> GetTaxCodesByIds(IUnitOfWork uow, int[] taxCodeIds)
		{
			// Returns the query without running it, so it executes when enumerated. Ids that match
			// no tax code are simply absent from the result.
			return uow.GetTable<TaxCode>().Where(t => taxCodeIds.Contains(t.RecordID));
		}

		public ISAPITaxCode GetDefaultTaxCode(IUnitOfWork uow)
		{
            // Returns the first code flagged IsSystem, or null when there is none.
            return uow.GetTable<TaxCode>().FirstOrDefault(tc => tc.IsSystem);
		}

		#endregion

		#endregion

		#region ITaxCodeManager

		public override IEnumerable<ISAPITaxCode> GetAllItemsE(IUnitOfWork uow)
		{
			// Passes true so that all loaded items are attached to the context.
			return GetAllItems(uow, true);
		}

		public IEnumerable<ISAPITaxCode> GetAllItems(IUnitOfWork uow, bool attachToContext)
		{
			// ToList runs the manager query immediately instead of handing back a deferred
			// sequence.
			return ((ITaxCodeManager)GetManager(uow)).GetAllItems(attachToContext).ToList();
		}

		public override ISAPITaxCode GetNewItem()
		{
			return GetFactory().GetNewItem();
		}

		public override void Insert(IUnitOfWork uow, ISAPITaxCode aggregate)
		{
			// Consolidated links and the calculation method are set up on the aggregate before the
			// base insert runs.
			PrepareToAddTaxCode(uow, aggregate);
			base.Insert(uow, aggregate);
		}

		public override void Attach(IUnitOfWork uow, ISAPITaxCode aggregate)
		{
			base.Attach(uow, aggregate);
            var taxCode = (TaxCode) aggregate;
            uow.GetTable(taxCode.TaxCodeCollectedAccount).Attach(taxCode.TaxCodeCollectedAccount, true);
            uow.GetTable(taxCode.TaxCodePaidAccount).Attach(taxCode.TaxCodePaidAccount, true);
			// First() is used only to pick the table for the link type, so the collection is
			// checked for items before it is called. On an empty collection First() would throw.
			if (taxCode.ConsoliDatedTaxCode_Owner_TaxCode.Count > 0)
			{
                uow.GetTable(taxCode.ConsoliDatedTaxCode_Owner_TaxCode.First()).AttachAll(taxCode.ConsoliDatedTaxCode_Owner_TaxCode, true);
			}
		}

		public override void Update(IUnitOfWork uow, ISAPITaxCode aggregate)
		{
			// Only the calculation method is recomputed on update; consolidated links are not
			// rebuilt here.
			PrepareToSaveTaxCodePropertyMapping(uow, aggregate);
			base.Update(uow, aggregate);
		}

		public override void Delete(IUnitOfWork uow, ISAPITaxCode aggregate)
		{
			// Consolidated links that reference this code are deleted through their manager before
			// the code itself is deleted.
			DeleteConsolidatedTaxCode(uow, aggregate);
			base.Delete(uow, aggregate);
		}

		private static void DeleteConsolidatedTaxCode(IUnitOfWork uow, ISAPITaxCode deleteTaxCode)
		{
            var manager = (IConsolidatedTaxCodeManager)ManagerFactory.GetManager<ISAPIConsolidatedTaxCode>(uow);
			manager.GetConsolidatedListByTaxCode(deleteTaxCode.Id).ForEach(t => manager.Delete(t));
		}

		#endregion

		#region ICombineAccount implementation

		void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
		{
            // Repoints every paid-account row, then every collected-account row, from the
            // secondary account to the primary one. For example, with secondary 12 and primary 5,
            // rows with AccountRecordId 12 get 5.
            unitOfWork.UpdateSet<TaxCodePaidAccount, TaxCodePaidAccount>(_x => _x.AccountRecordId == accountPair.SecondaryAccountId, new ColumnAssignment<TaxCodePaidAccount, int?>(_x => _x.AccountRecordId, accountPair.PrimaryAccountId, unitOfWork.Connection));
			unitOfWork.UpdateSet<TaxCodeCollectedAccount, TaxCodeCollectedAccount>(_x => _x.AccountRecordId == accountPair.SecondaryAccountId, new ColumnAssignment<TaxCodeCollectedAccount, int?>(_x => _x.AccountRecordId, accountPair.PrimaryAccountId, unitOfWork.Connection));
		}

		#endregion

		#region ICombineCard implementation

		void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
		{
            // Moves every tax code linked to the secondary card over to the primary card in a
            // single UpdateSet call.
            unitOfWork.UpdateSet<TaxCode, TaxCode>(_x => _x.CardRecordId == cardPair.SecondaryCardId, new ColumnAssignment<TaxCode, int?>(_x => _x.CardRecordId, cardPair.PrimaryCardId, unitOfWork.Connection));
		}

		#endregion

        #region ICombineTaxCode implementation

        public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
        {
            // Transaction components, then transactions, that use the secondary tax code are
            // switched to the primary tax code. The secondary code itself is not removed here.
            unitOfWork.UpdateSet<TaxTransactionComponent, TaxTransactionComponent>(_x => _x.TaxCodeId == taxCodePair.SecondaryTaxCodeId, new ColumnAssignment<TaxTransactionComponent, int?>(_x => _x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
            unitOfWork.UpdateSet<TaxTransaction, TaxTransaction>(_x => _x.TaxCodeId == taxCodePair.SecondaryTaxCodeId, new ColumnAssignment<TaxTransaction, int?>(_x => _x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
        }

        #endregion

        #region ITaxCode

        public bool IsTaxCollectedAccountAllowed(TransactionType collectedBehaviour)
        {
        	// Collected accounts are allowed for every behaviour except None and NotApplicable;
        	// the paid-account check below uses the same rule.
        	return (collectedBehaviour != TransactionType.None) && (collectedBehaviour != TransactionType.NotApplicable);
        }

        public bool IsTaxPaidAccountAllowed(TransactionType payedBehaviour)
        {
            return (payedBehaviour != TransactionType.None) && (payedBehaviour != TransactionType.NotApplicable);
        }

        public IEnumerable<ITaxCode> GetItemsById(IUnitOfWork uow, IEnumerable<int> iDs)
        {
            // Returns a deferred query, like GetTaxCodesByIds, but accepts any id sequence.
            return uow.GetTable<TaxCode>().Where(t => iDs.Contains(t.RecordID));
        }

        #endregion

		#region Private Methods

		/// <summary>
		/// Maps each non-consolidated code type to its calculation method name, with five types
		/// sharing BasicProportional. Consolidated has no entry here; its method is derived from
		/// its children in GetTaxCodeCalculationMethod.
		/// </summary>
		private static readonly ImmutableDictionary<TaxCodeType, string> _calculationMethodMap = new ImmutableDictionary<TaxCodeType, string>(
			new Dictionary<TaxCodeType, string>
				{
					{ TaxCodeType.Threshold, "ProportionalThreshold" },
					{ TaxCodeType.PostEvent, "PostEventProportional" },
					{ TaxCodeType.Standard, "BasicProportional" },
					{ TaxCodeType.Free, "BasicProportional" },
					{ TaxCodeType.None, "BasicProportional" },
					{ TaxCodeType.In, "BasicProportional" },
					{ TaxCodeType.Out, "BasicProportional" }
				});

		private static void PrepareToAddTaxCode(IUnitOfWork uow, ISAPITaxCode code)
		{
			var taxCode = (TaxCode)code;
            // Only added children whose id reports IsNew() as false get a ConsolidatedTaxCode link
            // owned by this code. Each link is then added to the owner's consolidated-link
            // collection.
            foreach (var consolidatedTaxCode in taxCode.ChildTrackingCollection.Added.Where(addedChildTaxCodeId => !addedChildTaxCodeId.IsNew()).Select(addedChildTaxCodeId =>
                new ConsolidatedTaxCode
                {
                    TaxCodeOwner = taxCode,
                    TaxCodeElementId = addedChildTaxCodeId
                }))
            {
                taxCode.ConsoliDatedTaxCode_Owner_TaxCode.Add(consolidatedTaxCode);
            }
			PrepareToSaveTaxCodePropertyMapping(uow, taxCode);
		}

        private static void PrepareToSaveTaxCodePropertyMapping(IUnitOfWork uow, ITaxCode taxCode)
		{
            taxCode.CalculationMethod = GetTaxCodeCalculationMethod(uow, taxCode);
        }

        private static string GetTaxCodeCalculationMethod(IUnitOfWork uow, ITaxCode taxCode)
        {
            // The method stays empty when the type is neither in the map nor Consolidated.
            var calculationMethod = string.Empty;
            if (_calculationMethodMap.ContainsKey(taxCode.CodeType))
            {
                calculationMethod = _calculationMethodMap[taxCode.CodeType];
            }
            else if (taxCode.CodeType == TaxCodeType.Consolidated)
            {
                // Threshold is checked before post-event. A consolidated code with one
                // ProportionalThreshold child and one PostEventProportional child therefore gets
                // ConsolidatedThreshold, and one with neither gets BasicConsolidated.
                if (ConsolidatedContainsCalculationMethod(uow, taxCode, "ProportionalThreshold"))
                {
                    calculationMethod = "ConsolidatedThreshold";
                }
                else if (ConsolidatedContainsCalculationMethod(uow, taxCode, "PostEventProportional"))
                {
                    calculationMethod = "ConsolidatedPostEvent";
                }
                else
                {
                    calculationMethod = "BasicConsolidated";
                }
            }
            return calculationMethod;
        }

        private static bool ConsolidatedContainsCalculationMethod(IUnitOfWork uow, ITaxCode consolidatedTaxCode, string calculationMethod)
	    {
            // Each child is loaded by id through the tax code manager and its stored
            // CalculationMethod is compared, so children must already have their method set. Any
            // stops at the first match.
            var taxCodeManager = ManagerFactory.GetTaxCodeManager(uow);
            return
                consolidatedTaxCode.Children.Select(taxCodeManager.GetItemById).Any(
                    taxCode => taxCode.CalculationMethod == calculationMethod);
	    }

        #endregion

    }
}
