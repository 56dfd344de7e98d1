/*
 * Reads, counts and bulk-updates purchase orders and their lines through a unit of work, and
 * passes the creation of new orders and lines to a factory taken from the base repository when it
 * is built. GetDuplicateItem copies an order by letting the base copy the header, then copying the
 * credit terms and rebuilding each line: GetLineType picks the factory method for the line's kind,
 * value-type fields are copied, and tax transactions on financial lines are duplicated. Query
 * methods build LINQ filters over uow.GetTable. The merge, delivery-action, template-reference and
 * reportable-status methods change columns through UpdateSet or ExecuteUpdate with column
 * assignments; the reportable-status update is sent in batches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Compliance;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using static VALNEVIK.Huxley.DataAccessLayer.Data.BulkOperations;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// ICombineAccounts and ICombineCards are implemented explicitly, so CombineAccounts and
    /// CombineCards can only be called through those interfaces.
    /// </summary>
    public class PurchaseOrderRepository : OrderQuoteRepository<ISAPIPurchaseOrder, ISAPIPurchaseOrderLineBase>, IPurchaseOrderRepository, ICombineAccounts, ICombineCards
    {
        /// <summary>
        /// Every GetNewItem and GetNew*Line method forwards to this factory, and GetDuplicateItem
        /// relies on those methods to build its lines.
        /// </summary>
        private readonly IPurchaseOrderFactory _factory;

        internal PurchaseOrderRepository(IProductProfile profile)
            : base(profile)
        {
            // The explicit cast throws InvalidCastException if the base GetFactory returns
            // something that is not an IPurchaseOrderFactory.
            _factory = (IPurchaseOrderFactory) GetFactory();
        }

        public override ISAPIPurchaseOrder GetDuplicateItem(ISAPIPurchaseOrder other)
        {
            var newItem = base.GetDuplicateItem(other);
            // Credit terms are copied onto the CreditTerms object that the duplicated header
            // already holds, not assigned as the source's reference.
            InterfaceCopier.CopyReferenceAndValueType(newItem.CreditTerms, other.CreditTerms);
            foreach (var line in other.Lines)
            {
                // GetLineType throws NotImplementedException for a line of an unlisted kind, which
                // aborts the whole duplication.
                var newLine = GetLineType(line);
                // Only value types are copied here, so the tax transaction has to be handled
                // separately below or the new financial line would not carry one.
                LinqEntityCopier.CopyValueTypes(newLine, line);
                // The null check reads TaxTransaction through the concrete
                // PurchaseOrderFinancialLine class, so the line must be of that class as well as
                // the interface.
                if (line is IPurchaseOrderFinancialLine && ((PurchaseOrderFinancialLine)line).TaxTransaction != null)
                {
                    var purchaseOrderFinancialLine = (IPurchaseOrderFinancialLine) line;
                    ((IPurchaseOrderFinancialLine) newLine).TaxTransaction = ((TaxTransaction) ((IFinancialLineBase) purchaseOrderFinancialLine).TaxTransaction).Duplicate();
                }
                newItem.Lines.Add(newLine);
            }

            return newItem;
        }

        public IEnumerable<ISAPIPurchaseOrder> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseOrder> query)
        {
            // OfType<PurchaseOrder> narrows the table to PurchaseOrder rows before the caller's
            // query applies its own filtering; GetItemCount and HasAnyItems build the same source.
            var entities = uow.GetTable<PurchaseOrder>().OfType<PurchaseOrder>();
            return query.DoQuery(entities);
        }

        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseOrder> query)
        {
            var entities = uow.GetTable<PurchaseOrder>().OfType<PurchaseOrder>();
            return (query.DoQueryCount(entities));
        }

        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseOrder> query)
        {
            var entities = uow.GetTable<PurchaseOrder>().OfType<PurchaseOrder>();
            return query.DoQueryAny(entities);
        }

        public int GetPurchaseOrdersByJobIdCount(IUnitOfWork uow, int jobId)
        {
            // Counts orders, not lines: an order with three financial lines on the job still adds
            // one to the count.
            return uow.GetTable<PurchaseOrder>().Count(s => s.PurchaseOrderLine.OfType<PurchaseOrderFinancialLine>().Any(l => l.JobId == jobId));
        }

        public IEnumerable<ISAPIPurchaseOrder> GetPurchaseOrdersByJobId(IUnitOfWork uow, int jobId)
        {
            // The query is returned unexecuted and runs when enumerated, so the unit of work must
            // still be open at that time.
            return uow.GetTable<PurchaseOrder>().Where(s => s.PurchaseOrderLine.OfType<PurchaseOrderFinancialLine>().Any(l => l.JobId == jobId));
        }

        public bool IsPurchaseOrderItemLayout(IUnitOfWork uow, int purchaseOrderId)
        {
            // The layout is decided only by whether at least one item line points at the order; an
            // order with no lines, or only other line kinds, gives false.
            return uow.GetTable<PurchaseOrderLineBase>().OfType<PurchaseOrderItemLine>().Any(p => p.ParentPurchaseOrderId == purchaseOrderId);
        }

        public decimal GetPurchaseOrderItemLineUnitCount(IUnitOfWork uow, int purchaseOrderItemLineId)
        {
            var result = new decimal();
            var lineEntityItems = uow.GetTable<PurchaseOrderLineBase>().OfType<PurchaseOrderItemLine>().Where(p => p.RecordID == purchaseOrderItemLineId);
            // The Any check means no Sum runs when no line has this RecordID, and 0 is returned
            // instead.
            if (lineEntityItems.Any())
            {
                result = (decimal)lineEntityItems.Sum(l => l.UnitCount);
            }
            return result;
        }

        /// <summary>
        /// Maps a source line to a new empty line of the same kind. The order of checks decides the
        /// result when a line implements more than one interface.
        /// </summary>
        private IPurchaseOrderLineBase GetLineType(IPurchaseOrderLineBase line)
        {
            if (line is IPurchaseOrderLine)
            {
                return GetNewLine();
            }
            if (line is IPurchaseOrderItemLine)
            {
                return GetNewItemLine();
            }

            if (line is IPurchaseOrderFreightLine)
            {
                return GetNewFreightLine();
            }
            if (line is IPurchaseOrderMiscellaneousLine)
            {
                return GetNewMiscellaneousLine();
            }
            if (line is IPurchaseOrderProfessionalLine)
            {
                return GetNewProfessionalLine();
            }
            if (line is IPurchaseOrderSubTotalLine)
            {
                return GetNewSubTotalLine();
            }

            if (line is IPurchaseOrderHeaderLine)
            {
                return GetNewHeaderLine();
            }
            if (line is ISAPIPurchaseOrderAdjustmentLine)
            {
                return GetNewAdjustmentLine();
            }
            // The financial-line interface is tested last, after every other kind, so it only
            // catches lines that matched none of the earlier checks.
            if (line is IPurchaseOrderFinancialLine)
            {
                return GetNewFinancialLine();
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Each GetNewItem overload forwards to the factory overload for the same source type,
        /// chosen by the argument's static type.
        /// </summary>
        public ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseQuote purchaseQuoteEvent)
        {
            return _factory.GetNewItem(purchaseQuoteEvent);
        }

        public ISAPIPurchaseOrder GetNewItem(ISAPIItem item)
        {
            return _factory.GetNewItem(item);
        }

        public ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseOrderTemplate purchaseOrderTemplate)
        {
            return _factory.GetNewItem(purchaseOrderTemplate);
        }

        public ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseOrder purchaseOrder)
        {
            return _factory.GetNewItem(purchaseOrder);
        }

        public ISAPIPurchaseOrder GetNewItem(ISAPISaleQuote saleQuote)
        {
            return _factory.GetNewItem(saleQuote);
        }

        public ISAPIPurchaseOrder GetNewItem(ISAPISaleOrder saleOrder)
        {
            return _factory.GetNewItem(saleOrder);
        }

        public ISAPIPurchaseOrderLine GetNewLine()
        {
            return _factory.GetNewLine();
        }

        public ISAPIPurchaseOrderItemLine GetNewItemLine()
        {
            return _factory.GetNewItemLine();
        }

        public ISAPIPurchaseOrderFinancialLine GetNewFinancialLine()
        {
            return _factory.GetNewFinancialLine();
        }

        public ISAPIPurchaseOrderFreightLine GetNewFreightLine()
        {
            return _factory.GetNewFreightLine();
        }

        public ISAPIPurchaseOrderMiscellaneousLine GetNewMiscellaneousLine()
        {
            return _factory.GetNewMiscellaneousLine();
        }

        public ISAPIPurchaseOrderProfessionalLine GetNewProfessionalLine()
        {
            return _factory.GetNewProfessionalLine();
        }

        public ISAPIPurchaseOrderHeaderLine GetNewHeaderLine()
        {
            return _factory.GetNewHeaderLine();
        }

        public ISAPIPurchaseOrderSubTotalLine GetNewSubTotalLine()
        {
            return _factory.GetNewSubTotalLine();
        }

        public ISAPIPurchaseOrderAdjustmentLine GetNewAdjustmentLine()
        {
            return _factory.GetNewAdjustmentLine();
        }

        public int? GetOriginatingQuoteId(IUnitOfWork uow, int purchaseOrderId)
        {
            // FirstOrDefault gives null both when no order has this id and when the order has no
            // originating quote, so callers cannot tell the two apart.
            return uow.GetTable<PurchaseOrder>()
                        .Where(o => o.RecordID == purchaseOrderId)
                        .Select(o => o.OriginatingQuoteId)
                        .FirstOrDefault();
        }

        public IEnumerable<ISAPIPurchaseOrder> GetOrdersByOriginatingQuoteId(IUnitOfWork uow, int quoteId)
        {
            return uow.GetTable<PurchaseOrder>()
                        .Where(o => o.OriginatingQuoteId == quoteId);
        }

        public int GetPurchaseOrdersByCardCount(IUnitOfWork uow, int supplierId)
        {
            // Only orders for this card whose Status is PurchaseStatus.New are counted; orders in
            // any other status are left out.
            return uow.GetTable<PurchaseOrder>()
                        .Count(l=>l.CardId == supplierId && l.Status==(int)PurchaseStatus.New);
        }

        public ISAPIPurchaseOrder GetPurchaseOrdersByBackOrderPurchaseEventId(IUnitOfWork uow, int purchaseEventId)
        {
            // The cast throws InvalidCastException if GetManager returns a manager of another
            // type.
            PurchaseOrderManager manager = (PurchaseOrderManager)GetManager(uow);
            return manager.GetPurchaseOrdersByBackOrderPurchaseEventId(purchaseEventId);
        }

        public bool IsConvertedToBill(IUnitOfWork uow, IEnumerable<int> ids)
        {
            // True when at least one of the given orders has Converted status; an empty id list
            // gives false.
            return uow.GetTable<PurchaseOrder>().Where(x => ids.Contains(x.RecordID) && x.Status==(int)PurchaseStatus.Converted).Any();
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Every financial line posted to the secondary account is moved to the primary
            // account; the second type argument limits the update to financial-line rows of the
            // line table.
            unitOfWork.UpdateSet<PurchaseOrderLineBase, PurchaseOrderFinancialLine>(
                _x => _x.AccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<PurchaseOrderFinancialLine, int?>(_x => _x.AccountId,
                    accountPair.PrimaryAccountId, unitOfWork.Connection));
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // Reassigns every order held by the secondary card to the primary card, whatever the
            // order's status.
            unitOfWork.UpdateSet<PurchaseOrder, PurchaseOrder>(
                _x => _x.CardId == cardPair.SecondaryCardId,
                new ColumnAssignment<PurchaseOrder, int?>(_x => _x.CardId,
                    cardPair.PrimaryCardId, unitOfWork.Connection));
        }

        public void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed)
        {
            // Current intention and action are read first, because the next values depend on them;
            // ids with no matching order are skipped without error.
            var transactions = uow.GetTable<PurchaseOrder>()
                .Where(e => eventIds.Contains(e.RecordID))
                .Select(e =>
                    new
                    {
                        e.RecordID,
                        e.DeliveryIntention,
                        e.DeliveryAction,

                    }).ToList();

            foreach (var transaction in transactions)
            {
                // Item1 of the helper's result is written as the new DeliveryIntention and Item2
                // as the new DeliveryAction, with one update issued per order.
                var nextAction = DocumentActionHelper.GetNextActionIntended(documentActionPerformed, (DocumentAction)transaction.DeliveryIntention, (DocumentAction)transaction.DeliveryAction);

                uow.UpdateSet<PurchaseOrder>(_x => _x.RecordID == transaction.RecordID,
                                    new ColumnAssignment<PurchaseOrder, int?>(_x => _x.DeliveryIntention, (int?)nextAction.Item1, uow.Connection),
                                    new ColumnAssignment<PurchaseOrder, int>(_x => _x.DeliveryAction, (int)nextAction.Item2, uow.Connection));
            }
        }

        public bool IsNonInventoriedItemInPurchaseOrder(IUnitOfWork uow, int purchaseOrderItemLineId, int itemId)
        { 
            // True only when the line with this id is an item line for the given item.
            return uow.GetTable<PurchaseOrderLineBase>().OfType<PurchaseOrderItemLine>().Where(l => l.RecordID == purchaseOrderItemLineId).Where(l => l.ItemId == itemId).Any();
        }

        public int GetPurchaseStatus(IUnitOfWork uow, int orderId)
        {
            // The order must exist: with no match, FirstOrDefault yields null and reading Status
            // throws NullReferenceException.
            return uow.GetTable<PurchaseOrder>().Where(x => x.RecordID == orderId).FirstOrDefault().Status;
        }

        public void RemovePurchaseOrderTemplateReferenceBySourceTemplateId(IUnitOfWork uow, int sourceTemplateId)
        {
            // The filter and operation texts come from the embedded queries for this connection,
            // and the anonymous object's PurchaseOrderTemplateId property supplies their
            // parameter.
            var filter = SqlEmbeddedQueries.Init(uow.Connection).PurchaseOrder_Update_Filter;
            var operation = SqlEmbeddedQueries.Init(uow.Connection).PurchaseOrder_Update_Operation;
            var parameters = new { PurchaseOrderTemplateId = sourceTemplateId };
            uow.ExecuteUpdate<PurchaseOrder>(new[] { operation }, filter, parameters);
        }

        public void UpdateReportableStatus(IUnitOfWork uow, IEnumerable<IReportablePaymentDTO> reportablePayments)
        {
            // Payments are split by their flag so that each group can be written with one fixed
            // value, true or false.
            var taxablePaymentsList = reportablePayments.Where(a => a.TaxablePaymentsReporting).ToList();
            var taxablePaymentsOffList = reportablePayments.Where(a => !a.TaxablePaymentsReporting).ToList();

            UpdateReportableStatus(uow, taxablePaymentsList, true);
            UpdateReportableStatus(uow, taxablePaymentsOffList, false);
        }

        private static void UpdateReportableStatus(IUnitOfWork uow, List<IReportablePaymentDTO> transactions, bool status)
        {
            // An empty group returns at once, so no update is issued for it.
            if (!transactions.Any()) return;

            // Split is called with this size to bound each update's id list; with chunks of 200,
            // 450 payments give three updates of 200, 200 and 50 ids.
            var batchsize = 200;

            foreach (var subTransactions in transactions.Split(batchsize))
            {
                // The filter is null, so rows are chosen only by the batch's RecordID values, and
                // TaxablePaymentsReporting on each of them is set to the group's status.
                uow.UpdateSet<PurchaseOrder, PurchaseOrder, int>(
                       filter: null,
                       items: new ItemSetSpecifier<PurchaseOrder, int> { PropertySelector = x => x.RecordID, Values = subTransactions.Select(a => a.Id), IncludeItems = true },
                       assignments: new ColumnAssignment<PurchaseOrder, bool>(_x => (bool)_x.TaxablePaymentsReporting, status, uow.Connection)
                       );
            }
        }
    }
}
