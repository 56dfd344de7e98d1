/*
 * Provides data access for cards such as customers, suppliers, employees and personal cards,
 * creating new items through a card factory and loading stored ones through the base repository
 * over a unit of work. Every loaded card passes through SetUpCard, which, only in the Australian
 * compliance region, builds an ABN value object from the branch and number columns of a customer's
 * selling details or a supplier's buying details and attaches it. Card images are looked up,
 * inserted, overwritten or scheduled for deletion by card id. Bulk UpdateSet calls repoint
 * account, card and tax code references from a secondary id to a primary id when records are
 * combined. They also flag supplier payments, purchases and orders for taxable payments reporting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using static VALNEVIK.Huxley.DataAccessLayer.Data.BulkOperations;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    internal class CardRepository : Repository<ISAPICard>, ICardRepository, ICombineAccounts, ICombineCards, ICombineTaxCodes
    {
        /// <summary>
        /// Obtained from the base repository's factory and cast once in the constructor; the cast
        /// throws if that factory is not an ICardFactory.
        /// </summary>
        private readonly ICardFactory _factory;

        internal CardRepository(IProductProfile profile) : base(profile)
        {
            _factory = (ICardFactory) GetFactory();
        }

        /// <summary>
        /// A generic new card defaults to a customer card.
        /// </summary>
        public override ISAPICard GetNewItem()
        {
            return GetNewCustomer();
        }

        public ISAPICustomer GetNewCustomer()
        {
            return _factory.GetNewCustomer();
        }

        public ISAPIEmployee GetNewEmployee()
        {
            return _factory.GetNewEmployee();
        }

        public ISAPIPersonal GetNewPersonal()
        {
            return _factory.GetNewPersonal();
        }

        public ISAPISupplier GetNewSupplier()
        {
            return _factory.GetNewSupplier();
        }

        public ISAPIAddress GetNewAddress()
        {
            return _factory.GetNewAddress();
        }

        public ISAPICardCustomFieldValue GetNewCardCustomFieldValue()
        {
            return _factory.GetNewCardCustomFieldValue();
        }

        public ISAPIEmployeePayAllocation GetNewEmployeePayAllocation()
        {
            return _factory.GetNewEmployeePayAllocation();
        }

        /// <summary>
        /// The card id goes to the factory so the new image is tied to that card.
        /// </summary>
        public ISAPICardImage GetNewCardImage(int cardId)
        {
			return _factory.GetNewCardImage(cardId);
		}

        /// <summary>
        /// If the base lookup yields null, the cast and SetUpCard both pass it through, so callers
        /// receive null.
        /// </summary>
        public override ISAPICard GetItemById(IUnitOfWork uow, int id)
        {
            var card = (Card)base.GetItemById(uow, id);
            SetUpCard(card);
            return card;
        }

        /// <summary>
        /// Customer income accounts are checked first and return early on a match; supplier expense
        /// accounts are queried only when no customer matches.
        /// </summary>
        public bool HasCardsWithLinkedAccount(IUnitOfWork uow, int accountId)
        {
            bool hasCustomerCardsWithLinkedAccount = uow.GetTable<CustomerSellingDetails>().Any(@_ => @_.IncomeAccountId == accountId);
            if (hasCustomerCardsWithLinkedAccount)
            {
                return true;
            }
            return uow.GetTable<SupplierBuyingDetails>().Any(@_ => @_.ExpenseAccountId == accountId);
        }

        /// <summary>
        /// Determines whether the card id is referenced by a bank feed rule
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <param name="cardId">The card id</param>
        /// <returns>True if it is - otherwise false</returns>
        public bool IsCardReferencedByBankFeedRules(IUnitOfWork uow, int cardId)
        {
            //This must run over deleted items since it is called in the scope of a Delete operation
            return uow.GetTable<BankFeedRule>(false).Any(c => c.CardId == cardId);
        }

        public override IEnumerable<ISAPICard> GetAllItemsE(IUnitOfWork uow)
        {
            // ToList materializes the cards before set-up, so the ABN objects are attached to the
            // same instances that are returned.
            return SetUpCards(GetAllItems(uow).ToList().Cast<Card>());
        }

        public IEnumerable<ISAPICard> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPICard> query)
        {
            // The caller's query is applied to the full item set before set-up, and the result is
            // materialized with ToList.
            return SetUpCards(query.DoQuery(GetAllItems(ds)).Cast<Card>()).ToList();
        }

        /// <summary>
        /// Enumerates the sequence once to set up each card and returns the input sequence itself,
        /// which the caller then enumerates again.
        /// </summary>
        private IEnumerable<Card> SetUpCards(IEnumerable<Card> cards)
        {
            foreach (Card card in cards)
            {
                SetUpCard(card);
            }
            return cards;
        }

        private void SetUpCard(Card card)
        {
            // ABN data applies only to the Australian region; null cards and other regions are
            // returned unchanged.
            if (card == null || Profile.ComplianceRegion != ComplianceRegion.Australia)
            {
                return;
            }

            var abnVO = new ABNVO();

            // Only customer and supplier cards carry ABN details; other card types fall through
            // untouched. First assumes the card has at least one details row and throws
            // InvalidOperationException when it has none.
            switch (card.Type)
            {
                case CardType.Customer:
                    CustomerSellingDetails customerSellingDetails = card.CustomerSellingDetails.First();
                    SetUpCustomerABNVO(abnVO, customerSellingDetails);
                    customerSellingDetails.ABN = abnVO;
                    break;

                case CardType.Supplier:
                    SupplierBuyingDetails supplierBuyingDetails = card.SupplierBuyingDetails.First();
                    SetUpSupplierABNVO(abnVO, supplierBuyingDetails);
                    supplierBuyingDetails.ABN = abnVO;
                    break;
            }
        }

        /// <summary>
        /// Copies the stored branch and number into the value object so they can be read as one
        /// ABN.
        /// </summary>
        private static void SetUpCustomerABNVO(IABN abnVO, CustomerSellingDetails sellingDetails)
        {
            abnVO.Branch = sellingDetails.ABNBranch;
            abnVO.Number = sellingDetails.ABNNumber;
        }

        private static void SetUpSupplierABNVO(IABN abnVO, SupplierBuyingDetails buyingDetails)
        {
            abnVO.Branch = buyingDetails.ABNBranch;
            abnVO.Number = buyingDetails.ABNNumber;
        }

        /// <inheritdoc cref="ICardRepository.GetCardImage"/>
        public ISAPICardImage GetCardImage(IUnitOfWork uow, int cardId)
        {
            // Yields the first image stored for the card, or null when the card has none.
            return uow.GetTable<CardImage>(false)
                      .Where(i => i.CardId == cardId)
                      .FirstOrDefault();
        }

        /// <inheritdoc cref="ICardRepository.SetCardImage"/>
        public void SetCardImage(IUnitOfWork uow, ISAPICardImage image)
        {
            // Acts as an upsert. A card without an image gets the new one inserted; otherwise only
            // the image bytes are copied onto the existing tracked row. Either change is applied
            // when the unit of work submits.
            ISAPICardImage existingImage = GetCardImage(uow, image.CardId);
            if (existingImage == null)
            {
                uow.GetTable<CardImage>(false).InsertOnSubmit(image);
            }
            else
            {
                existingImage.Image = image.Image;
            }
        }

        /// <inheritdoc cref="ICardRepository.RemoveCardImage"/>
        public void RemoveCardImage(IUnitOfWork uow, int cardId)
        {
            ISAPICardImage existingImage = GetCardImage(uow, cardId);
            if (existingImage != null)
            {
                // Deletion is deferred until submit; when the card has no image nothing happens.
                uow.GetTable<CardImage>(false).DeleteOnSubmit(existingImage);
            }
        }

        /// <summary>
        /// Removes the sales person id references in cards.
        /// </summary>
        /// <param name="uow">The unit of work to apply to</param>
        /// <param name="cardId">The sales person id to remove</param>
        public void RemoveSalesPersonIdReferences(IUnitOfWork uow, int cardId)
        {
            // The cardId is the sales person's card id; every customer card whose selling details
            // point to it has that link cleared to null.
            IEnumerable<Card> cardsBySalesPersonId = GetCardsBySalesPersonId(uow, cardId);
            foreach (var card in cardsBySalesPersonId)
            {
                // A card can have several selling details rows, so this filters again and only
                // clears rows that reference this sales person.
                var customerSellingDetails = card.CustomerSellingDetails.Where(csd => csd.SalesPersonId == cardId);
                foreach (var sellingDetail in customerSellingDetails)
                {
                    sellingDetail.SalesPersonId = null;
                }
            }
        }

        private static IEnumerable<Card> GetCardsBySalesPersonId(IUnitOfWork uow, int salesPersonId)
        {
            // Distinct keeps a card from being returned twice when several of its selling details
            // match.
            return uow.GetTable<Card>(false).Where(c => c.CustomerSellingDetails.Any(csd => csd.SalesPersonId == salesPersonId)).Distinct();
        }

        public bool CardIsType(IUnitOfWork uow, int cardId, CardType cardType)
        {
            IEFCoreDataSource<Card> cardDataSource = uow.GetTable<Card>();
            // The card type is stored as a short column, so the enum is cast before the
            // comparison.
            short cardTypeAsShort = (short)cardType;
            return cardDataSource.Where(c => c.CardType == cardTypeAsShort && c.RecordID == cardId).Any();
        }
        /// <summary>
        /// Each UpdateSet pairs a row filter with a column assignment and rewrites one table in a
        /// single set-based update on the unit of work's connection. For example, with secondary
        /// account 42 and primary 7, every CustomerSellingDetails row with IncomeAccountId 42 gets
        /// 7, and likewise for supplier expense and employee wages accounts.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            unitOfWork.UpdateSet(
                (CustomerSellingDetails x) => x.IncomeAccountId == accountPair.SecondaryAccountId, new ColumnAssignment<CustomerSellingDetails, int?>(x => x.IncomeAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
            unitOfWork.UpdateSet(
                (SupplierBuyingDetails x) => x.ExpenseAccountId == accountPair.SecondaryAccountId, new ColumnAssignment<SupplierBuyingDetails, int?>(x => x.ExpenseAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
            unitOfWork.UpdateSet(
                (EmployeePayrollDetails x) => x.WagesExpenseAccountId == accountPair.SecondaryAccountId, new ColumnAssignment<EmployeePayrollDetails, int?>(x => x.WagesExpenseAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
        }

        /// <summary>
        /// Moves contact log entries from the secondary card to the primary card by rewriting
        /// CardRecordId.
        /// </summary>
        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            unitOfWork.UpdateSet(
                (ContactLog x) => x.CardRecordId == cardPair.SecondaryCardId, new ColumnAssignment<ContactLog, int?>(x => x.CardRecordId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }
        /// <summary>
        /// Gets the card id by its identifier
        /// </summary>
        /// <param name="uow">The unit of work to apply to</param>
        /// <param name="identifier">The card identifier</param>
        /// <returns>The card id</returns>
        public int? GetCardIdByIdentifier(IUnitOfWork uow, string identifier)
        {
            // When no card has the identifier, FirstOrDefault yields null.
            return uow.GetTable<Card>().Where(c => c.CardIdentifier.Equals(identifier)).Select(c => (int?)c.Id).FirstOrDefault();
        }

        /// <summary>
        /// Sets TaxablePaymentsReporting to true on cash payments, purchases and purchase orders
        /// that occurred on or after fromDate and whose CardId is in supplierIds. For example, with
        /// supplierIds {3, 5}, a purchase for card 5 dated exactly fromDate matches because the
        /// test is &gt;=, while one for card 4 does not.
        /// </summary>
        public void SetAllTransactionAsTaxablePaymentsReporting(IUnitOfWork uow, int[] supplierIds, System.DateTime fromDate)
        {
            // Cast<int?> turns the ids into nullable values to match the nullable CardId column;
            // IncludeItems true keeps rows whose id is in the list rather than excluding them.
            var cashPaymentTaxablePaymentItemSpec = new ItemSetSpecifier<CashPaymentEvent, int?>
            {
                PropertySelector = x => x.CardId,
                Values = supplierIds.Cast<int?>(),
                IncludeItems = true
            };

            // Restricting to the cash payment event type keeps other event types stored in the
            // same set from being flagged.
            uow.UpdateSet(x=>x.DateOccurred >= fromDate && x.Type == (short)Huxley.API.Entities.BusinessEventType.CashPayment, cashPaymentTaxablePaymentItemSpec,
                ( new ColumnAssignment<CashPaymentEvent, bool?>(x => x.TaxablePaymentsReporting, true, uow.Connection)));

            var purchaseEventTaxablePaymentItemSpec = new ItemSetSpecifier<PurchaseEvent, int?>
            {
                PropertySelector = x => x.CardId,
                Values = supplierIds.Cast<int?>(),
                IncludeItems = true
            };

            uow.UpdateSet(x => x.DateOccurred >= fromDate && x.Type == (short)Huxley.API.Entities.BusinessEventType.Purchase, purchaseEventTaxablePaymentItemSpec,
                (new ColumnAssignment<PurchaseEvent, bool?>(x => x.TaxablePaymentsReporting, true, uow.Connection)));

            var purchaseOrderTaxablePaymentItemSpec = new ItemSetSpecifier<PurchaseOrder, int?>
            {
                PropertySelector = x => x.CardId,
                Values = supplierIds.Cast<int?>(),
                IncludeItems = true
            };

            // Purchase orders are filtered by date and supplier only, with no event type test.
            uow.UpdateSet(x => x.DateOccurred >= fromDate, purchaseOrderTaxablePaymentItemSpec,
                (new ColumnAssignment<PurchaseOrder, bool?>(x => x.TaxablePaymentsReporting, true, uow.Connection)));
        }

        /// <inheritdoc />
        public void CombineTaxCodes(IUnitOfWork uow, ITaxCodePair taxCodePair)
        {
            // The main and freight tax code columns of customer and supplier details are each
            // rewritten in a separate update. A row whose TaxCodeId and FreightTaxCodeId both
            // equal the secondary id therefore has both columns moved to the primary id.
            uow.UpdateSet(
                (CustomerSellingDetails x) => x.TaxCodeId == taxCodePair.SecondaryTaxCodeId,
                new ColumnAssignment<CustomerSellingDetails, int?>(x => x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, uow.Connection));
            uow.UpdateSet(
                (CustomerSellingDetails x) => x.FreightTaxCodeId == taxCodePair.SecondaryTaxCodeId,
                new ColumnAssignment<CustomerSellingDetails, int?>(x => x.FreightTaxCodeId, taxCodePair.PrimaryTaxCodeId, uow.Connection));
            uow.UpdateSet(
                (SupplierBuyingDetails x) => x.TaxCodeId == taxCodePair.SecondaryTaxCodeId,
                new ColumnAssignment<SupplierBuyingDetails, int?>(x => x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, uow.Connection));
            uow.UpdateSet(
                (SupplierBuyingDetails x) => x.FreightTaxCodeId == taxCodePair.SecondaryTaxCodeId,
                new ColumnAssignment<SupplierBuyingDetails, int?>(x => x.FreightTaxCodeId, taxCodePair.PrimaryTaxCodeId, uow.Connection));
        }
    }
}
