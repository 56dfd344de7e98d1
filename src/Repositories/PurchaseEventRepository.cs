using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Huxley.API.Entities;
    using Huxley.API.Entities.Lines;
    using API.EntityFactories;
    using Huxley.API.Enums;
    using API.Repositories;
    using API.Utilities.Combine;
    using API.Utilities.StartNewFinancialYear;
    using Huxley.API.ValueObjects;
    using Aspects;
    using Core;
    using DataAccessLayer.Data;
    using DataAccessLayer.Utilities;
    using Entities;
    using Dapper;
    using Resources;
    using Services.API.Entities;
    using Services.API.OrderQuotes;
    using Services.API.Events;
    using Utilities;
    using VALNEVIK.Huxley.Utilities.Context;

    public class PurchaseEventRepository : BusinessEventBaseRepository<ISAPIPurchaseEvent>, IPurchaseEventRepository
        , ICombineAccounts, ICombineCards, IStartNewFinancialYear
    {
        private readonly IPurchaseEventFactory _factory;

        public PurchaseEventRepository(Huxley.API.Configuration.IProductProfile profile)
            : base(profile)
        {
            _factory = (IPurchaseEventFactory)GetFactory();
        }

        /// <summary>
        /// Must use the interface or the lines will be ignored
        /// </summary>
        public override ISAPIPurchaseEvent GetDuplicateItem(ISAPIPurchaseEvent other)
        {
            var purchaseEvent = base.GetDuplicateItem(other);
            InterfaceCopier.CopyReferenceAndValueType<ITerm>(purchaseEvent.CreditTerms, other.CreditTerms);

            foreach (var purchaseEventLineBase in other.Lines)
            {
                var line = GetLineType(purchaseEventLineBase);

                // copy value types first
                line.CopyValueTypes(purchaseEventLineBase);

                if (purchaseEventLineBase is IPurchaseEventFinancialLine
                    && ((PurchaseEventFinancialLine)purchaseEventLineBase).TaxTransaction != null)
                {
                    // create a new tax transaction
                    var financialLine = (IPurchaseEventFinancialLine)purchaseEventLineBase;
                    var x = (IPurchaseEventFinancialLine)line;
                    x.TaxTransaction = ((TaxTransaction)financialLine.TaxTransaction).Duplicate();
                }
                else if (purchaseEventLineBase is IPurchaseEventHistoricalLine
                    && ((IPurchaseEventHistoricalLine)purchaseEventLineBase).TaxTransaction != null)
                {
                    // create a new tax transaction
                    var financialLine = (IPurchaseEventHistoricalLine)purchaseEventLineBase;
                    var x = (IPurchaseEventHistoricalLine)line;
                    x.TaxTransaction = ((TaxTransaction)financialLine.TaxTransaction).Duplicate();
                }

                purchaseEvent.Lines.Add(line);
            }

            return purchaseEvent;
        }

        public int GetBusinessEventCreatedByScreenById(IUnitOfWork uow, int id)
        {
            var row = uow.GetTable<EventProperty>().FirstOrDefault(x => x.BusinessEventId == id && x.Name == EventPropertyKeys.CreatedByScreen);
            return row == null ? 0 : ((EventPropertyInt)row).ValueInt;
		}

        #region private methods

        private IPurchaseEventLineBase GetLineType(IPurchaseEventLineBase line)
        {
            IPurchaseEventLineBase result;

            if (line is IPurchaseEventLine)
            {
                result = GetNewLine();
            }
            else if (line is IPurchaseEventItemLine)
            {
                result = GetNewItemLine();
            }
            else if (line is IPurchaseEventFreightLine)
            {
                result = GetNewFreightLine();
            }
            else if (line is IPurchaseEventMiscellaneousLine)
            {
                result = GetNewMiscellaneousLine();
            }
            else if (line is IPurchaseEventProfessionalLine)
            {
                result = GetNewProfessionalLine();
            }
            else if (line is IPurchaseEventSubTotalLine)
            {
                result = GetNewSubTotalLine();
            }
            else if (line is IPurchaseEventHeaderLine)
            {
                result = GetNewHeaderLine();
            }
            else if (line is IPurchaseEventHistoricalLine)
            {
                result = GetNewHistoricalLine();
            }
            else
            {
                // no support!
                throw new NotImplementedException();
            }

            return result;
        }

        #endregion

        public ISAPIPurchaseEvent GetNewItem(ISAPIPurchaseEventTemplate eventTemplate)
        {
            return _factory.GetNewItem(eventTemplate);
        }

        public ISAPIPurchaseEventLine GetNewLine()
        {
            return _factory.GetNewLine();
        }

        public ISAPIPurchaseEventItemLine GetNewItemLine()
        {
            return _factory.GetNewItemLine();
        }

        public ISAPIPurchaseEventFreightLine GetNewFreightLine()
        {
            return _factory.GetNewFreightLine();
        }

        public ISAPIPurchaseEventSubTotalLine GetNewSubTotalLine()
        {
            return _factory.GetNewSubTotalLine();
        }

        public ISAPIPurchaseEventHeaderLine GetNewHeaderLine()
        {
            return _factory.GetNewHeaderLine();
        }

        public ISAPIPurchaseEventMiscellaneousLine GetNewMiscellaneousLine()
        {
            return _factory.GetNewMiscellaneousLine();
        }

        public ISAPIPurchaseEventProfessionalLine GetNewProfessionalLine()
        {
            return _factory.GetNewProfessionalLine();
        }

        public ISAPIPurchaseEventHistoricalLine GetNewHistoricalLine()
        {
            return _factory.GetNewHistoricalLine();
        }

        public int GetPurchasesByCardIdCount(IUnitOfWork uow, int cardId)
        {
            return ((IDataContext)uow).GetTable<PurchaseEvent>()
                .Where(p => p.CardId == cardId && p.CachedAmount - p.AppliedAmount != 0)
                .Count();
        }

        public IEnumerable<ISAPIPurchaseEvent> GetPurchasesByJobId(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<PurchaseEvent>().Where(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
        }

        public int GetPurchasesByJobIdCount(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<PurchaseEvent>().Count(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
        }

        public IEnumerable<ISAPIPurchaseEvent> GetPurchasesByTaxCodeId(IUnitOfWork uow, int taxCodeId)
        {
            return uow.GetTable<PurchaseEvent>().Where(s => s.BusinessEventLine.Any(l => l.TaxTransaction.TaxCodeId == taxCodeId));
        }

        public IEnumerable<ISAPIPurchaseEvent> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseEvent> query)
        {
            var queryable = uow.GetTable<PurchaseEvent>();

            // get the results
            return query.DoQuery(queryable);
        }

        public bool IsDuplicatePurchaseEvent(IUnitOfWork uow, string eventId, int? excludePurchaseEventRecordId = null, int? excludePurchaseOrderRecordId = null,
            int? excludePurchaseQuoteRecordId = null)
        {
            if (string.IsNullOrEmpty(eventId))
            {
                return false;
            }

            var dynamicQueryContext = uow as IDynamicQueryContext;
            if (dynamicQueryContext != null)
            {
                bool isDuplicate = dynamicQueryContext
                                        .ExecuteQuery<int>(SqlQueries.Init(uow.Connection).PurchaseEvent_FirstRecordIdByEventId, new
                                        {
                                            EventId = eventId,
                                            ExcludeId = excludePurchaseEventRecordId ?? 0
                                        })
                                        .Any();
                if (!isDuplicate)
                {
                    isDuplicate = dynamicQueryContext
                                        .ExecuteQuery<int>(SqlQueries.Init(uow.Connection).PurchaseOrder_FirstRecordIdByEventId, new
                                        {
                                            EventId = eventId,
                                            ExcludeId = excludePurchaseOrderRecordId ?? 0
                                        })
                                        .Any();
                }
                if (!isDuplicate)
                {
                    isDuplicate = dynamicQueryContext
                                    .ExecuteQuery<int>(SqlQueries.Init(uow.Connection).PurchaseQuote_FirstRecordIdByEventId, new
                                    {
                                        EventId = eventId,
                                        ExcludeId = excludePurchaseQuoteRecordId ?? 0
                                    })
                                    .Any();
                }
                return isDuplicate;
            }

            var isTransactionDescriptionInPurchaseEvent = uow.GetTable<PurchaseEvent>().Where(x => x.Description == eventId);
            if (excludePurchaseEventRecordId.HasValue && excludePurchaseEventRecordId.Value != 0)
            {
                isTransactionDescriptionInPurchaseEvent = isTransactionDescriptionInPurchaseEvent.Where(x => x.RecordID != excludePurchaseEventRecordId);
            }

            var isDuplicateInPurchaseEvents = isTransactionDescriptionInPurchaseEvent.Any();

            if (!isDuplicateInPurchaseEvents)
            {
                var isTransactionDescriptionInPurchaseOrders = uow.GetTable<PurchaseOrder>().Where(x => x.Description == eventId);
                if (excludePurchaseOrderRecordId.HasValue && !excludePurchaseOrderRecordId.IsNew())
                {
                    isTransactionDescriptionInPurchaseOrders = isTransactionDescriptionInPurchaseOrders.Where(x => x.RecordID != excludePurchaseOrderRecordId);
                }

                isDuplicateInPurchaseEvents = isTransactionDescriptionInPurchaseOrders.Any();
            }

            if (!isDuplicateInPurchaseEvents)
            {
                var isTransactionDescriptionInPurchaseQuotes = uow.GetTable<PurchaseQuote>().Where(x => x.Description == eventId);
                if (excludePurchaseQuoteRecordId.HasValue && !excludePurchaseQuoteRecordId.IsNew())
                {
                    isTransactionDescriptionInPurchaseQuotes = isTransactionDescriptionInPurchaseQuotes.Where(x => x.RecordID != excludePurchaseQuoteRecordId);
                }

                isDuplicateInPurchaseEvents = isTransactionDescriptionInPurchaseQuotes.Any();
            }

            return isDuplicateInPurchaseEvents;
        }

        public string GetNextAvailableEventIdOrNull(IUnitOfWork uow, List<string> eventIds)
        {
            var connection = ((HuxleyDataContext)uow).Connection;
            var t = connection.Query<string>(
                SqlQueries.Init(connection).Purchase_SelectEventIdsExist, new
                {
                    IncomingIds = eventIds
                });
            var available = eventIds.Except(t).OrderBy(e => e);
            return available.FirstOrDefault();
        }

        public string GetDuplicateSupplierInvoiceId(IUnitOfWork uow, int supplierId, string supplierInvoice, int excludeThisRecordId)
        {
            var dynamicQueryContext = uow as IDynamicQueryContext;

            var result = dynamicQueryContext.ExecuteQuery<string>(SqlQueries.Init(uow.Connection).Purchase_GetDuplicateSupplierInvoiceId, new
            {
                SupplierId = supplierId,
                SupplierInvoice = supplierInvoice,
                RecordID = excludeThisRecordId
            }).FirstOrDefault();

            return result;
        }

        public IEnumerable<ISAPIPurchaseEvent> IsDuplicateSupplierInvoice(IUnitOfWork uow, int supplierId, string supplierInvoice, int excludeThisRecordId)
        {
            var events = uow.GetTable<PurchaseEvent>().Where(s => s.CardId == supplierId && s.ReferenceForCard == supplierInvoice && s.RecordID != excludeThisRecordId);
            return events;
        }

        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseEvent> query)
        {
            var queryable = uow.GetTable<PurchaseEvent>();

            // get the results
            return query.DoQueryCount(queryable);
        }

        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseEvent> query)
        {
            var queryable = uow.GetTable<PurchaseEvent>();

            // get the results
            return query.DoQueryAny(queryable);
        }

        public IEnumerable<ISAPIPurchaseEvent> GetPurchasesByOriginatingQuoteId(IUnitOfWork uow, int id)
        {
            return uow.GetTable<PurchaseEvent>().Where(s => s.SourcePurchaseQuoteId == id);
        }

        public IEnumerable<ISAPIPurchaseEvent> GetPurchasesByOriginatingOrderId(IUnitOfWork uow, int id)
        {
            return uow.GetTable<PurchaseEvent>().Where(s => s.SourcePurchaseOrderId == id);
        }

        public bool HasReferencedCard(IUnitOfWork uow, int cardId)
        {
            return Convert.ToBoolean(
                (uow as IDynamicQueryContext).ExecuteScalar<int>(SqlQueries.Init(uow.Connection).PurchaseEvent_HasReferenceCardId, new
                {
                    CardId = cardId
                }));
        }

        public bool IsDiscountEvent(IUnitOfWork uow, int id)
        {
            var dqc = uow as IDynamicQueryContext;
            if (dqc == null)
            {
                return false;
            }

            dynamic result =
                dqc.ExecuteQuery<dynamic>(SqlQueries.Init(uow.Connection).PurchaseEvent_SelectById, new
                {
                    id = id,
                    EventType = 7
                }).FirstOrDefault();

            if (result == null)
            {
                return false;
            }

            return
                ((PurchaseEvent)PurchaseEvent.CreateFromDynamic(result, new NotifyingHashSet<PurchaseEventLineBase>())).PurchaseOrigin.GetValueOrDefault() == 1;
        }

        public IEnumerable<int> GetPurchasesIdByEventId(IUnitOfWork uow, string eventId)
        {
            return uow.GetTable<PurchaseEvent>().Where(p => p.Description == eventId).Select(p => p.RecordID).ToList();
        }

        public IEnumerable<int> GetPurchasesIdByReferenceForCard(IUnitOfWork uow, string referenceForCard)
        {
            return uow.GetTable<PurchaseEvent>().Where(p => p.ReferenceForCard == referenceForCard).Select(p => p.RecordID).ToList();
        }

        /// <summary>
        /// Return lookup of PurchaseOrder ID to PurchaseEvent ID e.g. { 2 : 15, 3 : 27 } where 2 and 3 are the PurchaseOrder IDs, 15 and 27 are the PurchaseEvent IDs, and where PurchaseOrder ID 2 was used to make PurchaseEvent ID 15, PurchaseEvent ID 27 was made from PurchaseOrder ID 3.
        /// </summary>
        public Dictionary<int, int> GetPurchaseEventIdListBySourcePurchaseOrderIdList(IUnitOfWork uow, List<int> purchaseOrderIdList)
        {
            return uow.GetTable<PurchaseEvent>()
                .Where(i => purchaseOrderIdList.Contains(i.SourcePurchaseOrderId.GetValueOrDefault(0)))
                .Select(l => new
                {
                    OrderId = l.SourcePurchaseOrderId.Value,
                    l.Id
                })
                .ToDictionary(l => l.OrderId, l => l.Id);
        }

        public IEnumerable<ISAPIPurchaseEvent> GetPurchaseEventsByReversedPurchaseEventId(IUnitOfWork uow, int purchaseEventId)
        {
            return uow.GetTable<PurchaseEvent>().Where(s => s.ReversalBusinessEventId == purchaseEventId);
        }

        public ISAPIPurchaseEvent GetPurchaseEvent(ISAPIPurchaseOrder purchaseOrder)
        {
            return _factory.GetNewItem(purchaseOrder);
        }

        public ISAPIPurchaseEvent GetPurchaseEvent(ISAPIPurchaseQuote purchaseQuote)
        {
            return _factory.GetNewItem(purchaseQuote);
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            AccountCombiner.CombineAccountsForEvents<PurchaseEvent, PurchaseEventLineBase>(unitOfWork, accountPair);
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // update purchase events with the card ( i.e. supplier card)
            // when we going to combine records!
            unitOfWork.UpdateSet<BusinessEvent, PurchaseEvent>(
                p => p.CardId == cardPair.SecondaryCardId,
                new ColumnAssignment<PurchaseEvent, int?>(pe => pe.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }

        public void ReimburseExpenses(IUnitOfWork uow, int eventId, int lineId) => SetReimburseStatus(uow, eventId, lineId, true);

        public void UnReimburseExpenses(IUnitOfWork uow, int eventId, int lineId) => SetReimburseStatus(uow, eventId, lineId, false);

        private void SetReimburseStatus(IUnitOfWork uow, int eventId, int lineId, bool isReimbursed)
        {
            uow.GetTable<PurchaseEvent>()
                .Single(e => e.RecordID == eventId).Lines.OfType<IPurchaseEventFinancialLine>()
                .Single(l => l.Id == lineId).IsReimbursed = isReimbursed;
            uow.SubmitChanges();
        }

        public void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed)
        {
            var events = uow.GetTable<PurchaseEvent>().Where(e => eventIds.Contains(e.RecordID))
                .Select(e => new
                {
                    e.RecordID, e.DeliveryIntention, e.DeliveryAction
                })
                .ToList();
            foreach (var e in events)
            {
                var v = DocumentActionHelper.GetNextActionIntended(documentActionPerformed, (DocumentAction)e.DeliveryIntention, (DocumentAction)e.DeliveryAction);
                var currentEvent = e; // create delegate context copy of event
                uow.UpdateSet<BusinessEvent, PurchaseEvent>(_x => _x.RecordID == currentEvent.RecordID,
                    new ColumnAssignment<PurchaseEvent, int>(_x => _x.DeliveryIntention, (int)v.Item1, uow.Connection),
                    new ColumnAssignment<PurchaseEvent, int>(_x => _x.DeliveryAction, (int)v.Item2, uow.Connection));
            }
        }

        void IStartNewFinancialYear.StartNewFinancialYear(IUnitOfWork unitOfWork, DateTime startOfNewFinancialYear)
		{
            unitOfWork.StartNewFinancialYearForEvents<PurchaseEvent>(startOfNewFinancialYear);
        }

        public DateTime GetLastPaymentSettlementDate(IUnitOfWork uow, int purchaseEventId)
        {
            var paymentsToPurchaseEvent = uow.GetTable<PayBillToPurchaseEventLine>().Where(rp => rp.PurchaseEventId == purchaseEventId)
                                            .Select(x => x.ParentBusinessEventId).ToList();
            var settlesToPurchaseReturn = uow.GetTable<SettlePurchaseReturnToPurchaseEventLine>().Where(ss => ss.PurchaseEventId == purchaseEventId)
                                            .Select(x => x.ParentBusinessEventId).ToList();

            // Concat the IDs for our last payment settlement probably just going to be one item as the union will remove the duplicates
            var ids = paymentsToPurchaseEvent.Union(settlesToPurchaseReturn).ToList();

            var businessEvents = uow.GetTable<BusinessEvent>().Where(be => ids.Contains(be.RecordID));
            var maxDateSettlementMade = businessEvents.Max(be => be.DateOccurred as DateTime?) ?? DateTime.MinValue;

            return maxDateSettlementMade;
        }

        public DateTime GetLastPaymentSettlementDateExcludingThisPayment(IUnitOfWork uow, int purchaseEventId, int paymentId)
        {
            return GetLastPaymentSettlementDate(uow, purchaseEventId);
        }
    }
}
