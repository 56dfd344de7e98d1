using System;
using System.Collections.Generic;
using System.Linq;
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
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories;

public class PurchaseQuoteRepository : OrderQuoteRepository<ISAPIPurchaseQuote, ISAPIPurchaseQuoteLineBase>, IPurchaseQuoteRepository, ICombineAccounts, ICombineCards
{
    private readonly IPurchaseQuoteFactory _factory;

    internal PurchaseQuoteRepository(IProductProfile profile) : base(profile)
    {
        // The cast fails at construction if the base supplies a factory of any other type.
        _factory = (IPurchaseQuoteFactory)GetFactory();
    }

    public ISAPIPurchaseQuote GetNewItem(ISAPIPurchaseQuoteTemplate purchaseQuoteTemplate)
    {
        return _factory.GetNewItem(purchaseQuoteTemplate);
    }

    public ISAPIPurchaseQuoteLine GetNewLine()
    {
        return _factory.GetNewLine();
    }

    public ISAPIPurchaseQuoteItemLine GetNewItemLine()
    {
        return _factory.GetNewItemLine();
    }

    public ISAPIPurchaseQuoteFinancialLine GetNewFinancialLine()
    {
        return _factory.GetNewFinancialLine();
    }

    public ISAPIPurchaseQuoteFreightLine GetNewFreightLine()
    {
        return _factory.GetNewFreightLine();
    }

    public ISAPIPurchaseQuoteMiscellaneousLine GetNewMiscellaneousLine()
    {
        return _factory.GetNewMiscellaneousLine();
    }

    public ISAPIPurchaseQuoteProfessionalLine GetNewProfessionalLine()
    {
        return _factory.GetNewProfessionalLine();
    }

    public ISAPIPurchaseQuoteHeaderLine GetNewHeaderLine()
    {
        return _factory.GetNewHeaderLine();
    }

    public ISAPIPurchaseQuoteSubTotalLine GetNewSubTotalLine()
    {
        return _factory.GetNewSubTotalLine();
    }

    public ISAPIPurchaseQuoteAdjustmentLine GetNewAdjustmentLine()
    {
        return _factory.GetNewAdjustmentLine();
    }

    public override ISAPIPurchaseQuote GetDuplicateItem(ISAPIPurchaseQuote other)
    {
        var duplicate = base.GetDuplicateItem(other);

        // Credit terms are copied onto the duplicate's own terms object, not assigned, so the two
        // quotes do not share one instance.
        duplicate.CreditTerms.CopyReferenceAndValueType(other.CreditTerms);

        foreach (var item in other.Lines)
        {
            var newItem = GetLineType(item);

            // Only the line's value fields are copied here. Reference data such as tax is handled
            // separately below.
            newItem.CopyValueTypes(item);

            // The tax transaction is cloned rather than shared, so the copy and the source never
            // point at the same tax record. It is copied only when the source line has one;
            // otherwise the new line keeps whatever the factory gave it.
            if (item is IPurchaseQuoteFinancialLine && ((PurchaseQuoteFinancialLine)item).TaxTransaction != null)
            {
                var financialItem = (IPurchaseQuoteFinancialLine)item;
                ((IPurchaseQuoteFinancialLine)newItem).TaxTransaction = (ITaxTransaction)((TaxTransaction)financialItem.TaxTransaction).Clone();
            }

            duplicate.Lines.Add(newItem);
        }

        return duplicate;
    }

    public IEnumerable<ISAPIPurchaseQuote> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseQuote> query)
    {
        return query.DoQuery(uow.GetTable<PurchaseQuote>().OfType<PurchaseQuote>());
    }

    public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseQuote> query)
    {
        return query.DoQueryCount(uow.GetTable<PurchaseQuote>().OfType<PurchaseQuote>());
    }

    public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseQuote> query)
    {
        return query.DoQueryAny(uow.GetTable<PurchaseQuote>().OfType<PurchaseQuote>());
    }

    public int GetPurchaseQuotesByJobIdCount(IUnitOfWork uow, int jobId)
    {
        // A quote counts once however many of its financial lines carry the job id. Only financial
        // lines are looked at.
        return
            uow.GetTable<PurchaseQuote>()
                .Count(
                    s => s.PurchaseQuoteLine.OfType<PurchaseQuoteFinancialLine>().Any(l => l.JobId == jobId)
                );
    }

    public IEnumerable<ISAPIPurchaseQuote> GetPurchaseQuotesByJobId(IUnitOfWork uow, int jobId)
    {
        return
            uow.GetTable<PurchaseQuote>()
                .Where(
                    s => s.PurchaseQuoteLine.OfType<PurchaseQuoteFinancialLine>().Any(l => l.JobId == jobId)
                );
    }

    // NOTE : This method is using the type to get back the correct type. It may not be the best pracitce to do this way.
    //                Here is the problem, when you multiple inherit the type, then the type of the parent in the collection will be the child type.
    //                So the type of the child of an inherit line type will become its parent type. So it will has the collection for lines to be the parent type instead of the child type.
    //                This item in the collection will now be of parent type instead of child type.
    //                Then when you attemp to clone the collectio, normally Linq will keep the child type where you may traverse back and forth from child to parent. 
    //                The collection on the main termplate is threfore the child type and not the parent type (eg the child hold property that the parent is not suppose to know)
    private IPurchaseQuoteLineBase GetLineType(IPurchaseQuoteLineBase line)
    {
        IPurchaseQuoteLineBase newItem;

        // Order matters here: the first interface that matches picks the factory method. Any line
        // matching none of these throws NotImplementedException and stops the whole duplication.
        if (line is IPurchaseQuoteLine)
            newItem = GetNewLine();
        else if (line is IPurchaseQuoteItemLine)
            newItem = GetNewItemLine();
        else if (line is IPurchaseQuoteFreightLine)
            newItem = GetNewFreightLine();
        else if (line is IPurchaseQuoteMiscellaneousLine)
            newItem = GetNewMiscellaneousLine();
        else if (line is IPurchaseQuoteProfessionalLine)
            newItem = GetNewProfessionalLine();
        else if (line is IPurchaseQuoteSubTotalLine)
            newItem = GetNewSubTotalLine();
        else if (line is IPurchaseQuoteHeaderLine)
            newItem = GetNewHeaderLine();
        else if (line is ISAPIPurchaseQuoteAdjustmentLine)
            newItem = GetNewAdjustmentLine();
        else if (line is IPurchaseQuoteFinancialLine)
            newItem = GetNewFinancialLine();
        else
            throw new NotImplementedException();

        return newItem;
    }

    void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
    {
        // Moves every financial line from the secondary account to the primary one in a single
        // set-based update. Other line types have no account column to move.
        unitOfWork.UpdateSet<PurchaseQuoteLineBase, PurchaseQuoteFinancialLine>(
            x => x.AccountId == accountPair.SecondaryAccountId, new ColumnAssignment<PurchaseQuoteFinancialLine, int?>(x => x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
    }

    void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
    {
        // Reassigns the supplier card on quote headers only. The lines carry no card id.
        unitOfWork.UpdateSet<PurchaseQuote, PurchaseQuote>(x => x.CardId == cardPair.SecondaryCardId, new ColumnAssignment<PurchaseQuote, int?>(x => x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
    }

    public void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed)
    {
        // The current states are read into memory before any update, so the updates below cannot
        // change the rows still being read. Ids with no matching quote are skipped silently, and
        // an empty id list does nothing.
        var query = uow.GetTable<PurchaseQuote>().Where(e => eventIds.Contains(e.RecordID)).Select(e => new { RecordID = e.RecordID, DeliveryIntention = e.DeliveryIntention, DeliveryAction = e.DeliveryAction }).ToList();

        foreach (var item in query)
        {
            var actionTuple = DocumentActionHelper.GetNextActionIntended(documentActionPerformed, (DocumentAction)item.DeliveryIntention, (DocumentAction)item.DeliveryAction);

            // Each record gets its own update, because the next intention and action depend on
            // that record's current pair.
            uow.UpdateSet<PurchaseQuote, PurchaseQuote>(_x => _x.RecordID == item.RecordID,
                new ColumnAssignment<PurchaseQuote, int>(_x => _x.DeliveryIntention, (int)actionTuple.Item1, uow.Connection),
                new ColumnAssignment<PurchaseQuote, int>(_x => _x.DeliveryAction, (int)actionTuple.Item2, uow.Connection));
        }
    }

    public bool IsDuplicateSupplierInvoice(IUnitOfWork uow, int supplierId, string supplierInvoice, int excludeThisRecordId, out string eventID)
    {
        // Sources are checked in a fixed order: purchase events, then quotes, then orders. The
        // first hit's EventId is returned, so the same reference in several places always reports
        // the event. excludeThisRecordId lets the caller skip the record being edited so it does
        // not match itself. Each source runs two queries, Any then First.
        var qPurchaseEvent = uow.GetTable<BusinessEvent>().OfType<PurchaseEvent>().Where(s => s.CardId == supplierId && s.ReferenceForCard == supplierInvoice && s.RecordID != excludeThisRecordId);
        if (qPurchaseEvent.Any())
        {
            eventID = qPurchaseEvent.First().EventId;
            return true;
        }

        var qPurchaseQuote = uow.GetTable<PurchaseQuote>().Where(s => s.CardId == supplierId && s.ReferenceForCard == supplierInvoice && s.RecordID != excludeThisRecordId);
        if (qPurchaseQuote.Any())
        {
            eventID = qPurchaseQuote.First().EventId;
            return true;
        }

        var qPurchaseOrder = uow.GetTable<PurchaseOrder>().Where(s => s.CardId == supplierId && s.ReferenceForCard == supplierInvoice && s.RecordID != excludeThisRecordId);
        if (qPurchaseOrder.Any())
        {
            eventID = qPurchaseOrder.First().EventId;
            return true;
        }

        // On no match the out value is an empty string, never null.
        eventID = string.Empty;
        return false;
    }

    public void RemovePurchaseQuoteTemplateReferenceBySourceTemplateId(IUnitOfWork uow, int sourceTemplateId)
    {
        var updateQuery = SqlEmbeddedQueries.Init(uow.Connection).PurchaseQuote_Update_Filter;
        var updateSql = new[] { SqlEmbeddedQueries.Init(uow.Connection).PurchaseQuote_Update_Operation };

        // The source template id is passed as a parameter of the embedded filter, not concatenated
        // into the SQL.
        uow.ExecuteUpdate<PurchaseQuote>(updateSql, updateQuery, new { SourceTemplateId = sourceTemplateId });
    }
}
