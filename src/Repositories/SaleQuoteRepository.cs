/*
 * Builds, copies, queries and bulk-updates sale quotes for the business layer. The constructor
 * takes the line factory from the base class, and every new quote or line, including those made
 * while duplicating, comes from that factory. Duplication copies the header through the base
 * class, then rebuilds each line as a new object of the same kind. The query and update methods
 * work on the SaleQuote tables of an IUnitOfWork supplied by the caller. Merging two accounts or
 * cards, and recording a delivery action, are done with set-based column updates.
 */
#pragma warning disable 1591

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.Linq.Expressions;

	using VALNEVIK.Huxley.API.Configuration;
	using VALNEVIK.Huxley.API.Enums;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Entities.Lines;
	using VALNEVIK.Huxley.API.ValueObjects;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Resources;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.BusinessLayer.Aspects;
	using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
	using VALNEVIK.Huxley.DataAccessLayer.Data;
	using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Templates;
	using VALNEVIK.Huxley.DataAccessLayer.Utilities;
    
    /// <summary>
	/// <para>(Repository for SaleQuote. Gets SaleQuotes and stores them).</para>
	/// </summary>	
    public class SaleQuoteRepository : OrderQuoteRepository<ISAPISaleQuote, ISAPISaleQuoteLineBase>, ISaleQuoteRepository, ICombineAccounts, ICombineCards
    {
        /// <summary>
        /// Set once in the constructor. The cast throws InvalidCastException if the base class
        /// returns a factory of another type.
        /// </summary>
        private readonly ISaleQuoteFactory _factory;

        public SaleQuoteRepository(IProductProfile profile)
            : base(profile)
        {
            // Called after the base constructor has run with the profile. Every GetNew* method
            // below delegates to this factory.
            _factory = (ISaleQuoteFactory)GetFactory();
        }


        public override ISAPISaleQuote GetDuplicateItem(ISAPISaleQuote other)
        {
            // The base class produces the header copy; credit terms and lines are added to it
            // below.
            var item = base.GetDuplicateItem(other);

            // copy reference types
            item.CreditTerms.CopyReferenceAndValueType<ITerm>(other.CreditTerms);

            // copy lines
            foreach (var line in other.Lines)
            {
                // The new line is built as the same kind as the source line. An unrecognised kind
                // throws, so the copy is never returned.
                var l = (ISaleQuoteLineBase)GetLineType(line);
                // includeId: false keeps the source line's Id off the copy.
                l.CopyValueTypes(line, includeId: false);

                // Financial lines with no tax transaction keep whatever the factory gave the new
                // line.
                if (line is ISaleQuoteFinancialLine originalFinancialLine && originalFinancialLine.TaxTransaction != null)
                {
                    var newFinancialLine = (ISaleQuoteFinancialLine)l;
                    // The clone keeps the original and the copy from sharing one tax transaction
                    // object. The cast requires the concrete TaxTransaction type.
                    newFinancialLine.TaxTransaction = (ITaxTransaction)((TaxTransaction)originalFinancialLine.TaxTransaction).Clone();
                }

                // Lines are appended in the same order as the source quote's lines.
                item.Lines.Add(l);
            }

            return item;
        }

        private ISaleQuoteLineBase GetLineType(ISaleQuoteLineBase line)
        {
            // The order of these checks matters if one line interface derives from another: a line
            // matching several would be built as the first type that matches.
            if (line is ISaleQuoteLine)
            {
                return GetNewLine();
            }
            else if (line is ISaleQuoteItemLine)
            {
                return GetNewItemLine();
            }
            else if (line is ISaleQuoteFreightLine)
            {
                return GetNewFreightLine();
            }
            else if (line is ISaleQuoteSubTotalLine)
            {
                return GetNewSubTotalLine();
            }
            else if (line is ISaleQuoteHeaderLine)
            {
                return GetNewHeaderLine();
            }
            else if (line is ISaleQuoteTimeBillingLine)
            {
                return GetNewTimeBillingLine();
            }
            else if (line is ISaleQuoteMiscellaneousLine)
            {
                return GetNewMiscellaneousLine();
            }
            else if (line is ISaleQuoteProfessionalLine)
            {
                return GetNewProfessionalLine();
            }
            else if (line is ISAPISaleQuoteAdjustmentLine)
            {
                return GetNewAdjustmentLine();
            }
            else if (line is ISaleQuoteFinancialLine)
            {
                return GetNewFinancialLine();
            }
            else
            {
                // A line kind with no branch above cannot be duplicated. Adding a new line kind
                // needs a new branch here.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The factory builds the quote from the given template.
        /// </summary>
        public ISAPISaleQuote GetNewItem(ISAPISaleQuoteTemplate saleQuoteEvent)
        {
            return _factory.GetNewItem(saleQuoteEvent);
        }

        /// <summary>
        /// This and the following GetNew* methods pass straight through to the factory and add no
        /// logic of their own.
        /// </summary>
        public ISAPISaleQuoteLine GetNewLine()
        {
            return _factory.GetNewLine();
        }
        public ISAPISaleQuoteItemLine GetNewItemLine()
        {
            return _factory.GetNewItemLine();
        }
        public ISAPISaleQuoteFinancialLine GetNewFinancialLine()
        {
            return _factory.GetNewFinancialLine();
        }
        public ISAPISaleQuoteFreightLine GetNewFreightLine()
        {
            return _factory.GetNewFreightLine();
        }
        public ISAPISaleQuoteHeaderLine GetNewHeaderLine()
        {
            return _factory.GetNewHeaderLine();
        }
        public ISAPISaleQuoteSubTotalLine GetNewSubTotalLine()
        {
            return _factory.GetNewSubTotalLine();
        }
        public ISAPISaleQuoteTimeBillingLine GetNewTimeBillingLine()
        {
            return _factory.GetNewTimeBillingLine();
        }
        public ISAPISaleQuoteAdjustmentLine GetNewAdjustmentLine()
        {
            return _factory.GetNewAdjustmentLine();
        }
        public ISAPISaleQuoteMiscellaneousLine GetNewMiscellaneousLine()
        {
            return _factory.GetNewMiscellaneousLine();
        }
        public ISAPISaleQuoteProfessionalLine GetNewProfessionalLine()
        {
            return _factory.GetNewProfessionalLine();
        }

        public IEnumerable<ISAPISaleQuote> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleQuote> query)
        {
            // The query object applies its own filter to this table; counting and existence checks
            // below follow the same pattern.
            var entityTable = uow.GetTable<SaleQuote>().OfType<SaleQuote>();
            return query.DoQuery(entityTable);
        }

        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPISaleQuote> query)
        {
            var entityTable = uow.GetTable<SaleQuote>().OfType<SaleQuote>();
            return query.DoQueryCount(entityTable);
        }
        /// <summary>
        /// Walks quotes from the highest RecordID down. It returns the first whose Description
        /// parses to an identifier with a nonzero sequence number, or null if none does.
        /// </summary>
        public IEventIdentifier GetMostRecentValidDisplayID(IUnitOfWork uow)
        {
            var SaleQuotes = uow.GetTable<SaleQuote>().OfType<SaleQuote>().OrderByDescending(i => i.RecordID);

            // The count is taken once. If rows disappear during the loop, FirstOrDefault yields
            // null and the method returns null.
            Int32 SaleQuotesCount = SaleQuotes.Count();

            for (int index = 0; index < SaleQuotesCount; index++)
            {
                // Each pass issues a new Skip query. Example: if the newest two descriptions parse
                // to sequence 0 and the third to 42, the third is returned after three lookups.
                SaleQuote saleQuote = SaleQuotes.Skip(index).FirstOrDefault();
                if (saleQuote == null)
                {
                    return null;
                }
                var result = EventIdentifier.From(saleQuote.Description);

                if (result.SequenceNumber != 0)
                {
                    return result;
                }
            }
            return null;
        }

        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleQuote> query)
        {
            var entityTable = uow.GetTable<SaleQuote>().OfType<SaleQuote>();
            return query.DoQueryAny(entityTable);
        }


        public int GetSaleQuotesByJobIdCount(IUnitOfWork uow, int jobId)
        {
            // A quote is counted once even when several of its financial lines carry the job. This
            // matches what GetSaleQuotesByJobId returns.
            return uow.GetTable<SaleQuote>()
                .Count(s => s.SaleQuoteLine.OfType<SaleQuoteFinancialLine>().Any(l => l.JobId == jobId));
        }

        public IEnumerable<ISAPISaleQuote> GetSaleQuotesByJobId(IUnitOfWork uow, int jobId)
        {
            // Only financial lines are searched for the job id; other line kinds are not checked.
            return uow.GetTable<SaleQuote>()
                .Where(s => s.SaleQuoteLine.OfType<SaleQuoteFinancialLine>().Any(l => l.JobId == jobId));
        }

        public IEnumerable<ISAPISaleQuote> GetSaleQuotesByActivitySlipTransactionId(IUnitOfWork unitOfWork,
            int activitySlipTransactionId)
        {
            // Matches on the quote header's activity slip transaction id, not on its lines.
            return unitOfWork.GetTable<SaleQuote>().Where(s => s.ActivitySlipTransactionId == activitySlipTransactionId);
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Only financial lines are repointed. Every line whose AccountId equals the secondary
            // account gets the primary account, in one set-based update.
            unitOfWork.UpdateSet<SaleQuoteLineBase, SaleQuoteFinancialLine>((SaleQuoteFinancialLine _x) => _x.AccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<SaleQuoteFinancialLine, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId,
                    unitOfWork.Connection));
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // The customer card and the salesperson are separate columns, so each needs its own
            // update. A quote where both hold the secondary card is changed in both.
            unitOfWork.UpdateSet<SaleQuote, SaleQuote>((SaleQuote _x) => _x.CardId == cardPair.SecondaryCardId,
                new ColumnAssignment<SaleQuote, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));

            unitOfWork.UpdateSet<SaleQuote, SaleQuote>((SaleQuote _x) => _x.SalesPersonId == cardPair.SecondaryCardId,
                new ColumnAssignment<SaleQuote, int?>(_x => _x.SalesPersonId, cardPair.PrimaryCardId,
                    unitOfWork.Connection));
        }


        public void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds,
            DocumentAction documentActionPerformed)
        {
            // Reads only the id and the two delivery columns. Requested ids with no matching quote
            // are ignored.
            var saleQuotes = uow.GetTable<SaleQuote>().Where(e => eventIds.Contains(e.RecordID))
                .Select(e => new {e.RecordID, e.DeliveryIntention, e.DeliveryAction}).ToList();

            foreach (var saleQuote in saleQuotes)
            {
                // A null delivery intention is treated as 0 before the next intention and action
                // are worked out.
                var intentions = DocumentActionHelper.GetNextActionIntended(documentActionPerformed,
                    (DocumentAction) (saleQuote.DeliveryIntention ?? 0), (DocumentAction) saleQuote.DeliveryAction);

                // One update per quote: Item1 goes to DeliveryIntention and Item2 to
                // DeliveryAction.
                uow.UpdateSet<SaleQuote, SaleQuote>((SaleQuote _x) => _x.RecordID == saleQuote.RecordID,
                    new ColumnAssignment<SaleQuote, int?>(_x => _x.DeliveryIntention, (int) intentions.Item1, uow.Connection),
                    new ColumnAssignment<SaleQuote, int>(_x => _x.DeliveryAction, (int) intentions.Item2, uow.Connection));
            }
        }

        public bool EventIdExists(IUnitOfWork uow, string eventId)
        {
            // The Description column holds the event id, so both event-id checks compare against
            // it.
            return uow.GetTable<SaleQuote>().Any(s => s.Description == eventId);
        }

        public bool IsDuplicateEventId(IUnitOfWork uow, string eventId, int excludeThisRecordId)
        {
            // The record being edited is excluded, so a quote never counts as a duplicate of
            // itself.
            var duplicates = uow.GetTable<SaleQuote>().Where(s => s.Description == eventId && s.RecordID != excludeThisRecordId).Count();
            return duplicates > 0;
        }

        public string GetDuplicateItemByCustomerPO(IUnitOfWork uow, int cardId, string referenceForCard, int? excludeThisRecordID = null)
        {
            // A null exclusion is passed on as 0. The manager takes the reference before the card
            // id, the reverse of this method's parameters.
            return ((SaleQuoteManager)GetManager(uow)).GetDuplicateEventIdByCustomerPO(referenceForCard, cardId, excludeThisRecordID ?? 0);
        }


        public void RemoveSaleQuoteTemplateReferenceBySourceTemplateId(IUnitOfWork uow, int sourceTemplateId)
        {
            // The update text and filter come from the embedded queries selected for this
            // connection. The filter's TemplateId parameter is bound to sourceTemplateId below.
            string operation = SqlEmbeddedQueries.Init(uow.Connection).SaleQuote_Update_Operation;
            string extraFilter = SqlEmbeddedQueries.Init(uow.Connection).SaleQuote_Update_Filter;

            uow.ExecuteUpdate<SaleQuote>(new[] { operation }, extraFilter, new { TemplateId = sourceTemplateId });
        }


		public IEnumerable<ISAPISaleLineProjection> GetSaleQuoteLines(IUnitOfWork uow, int templateId)
		{
			 // Inner join: a time billing line whose activity is not found produces no projection.
			 // Each projection carries only the Activity.
			 var templates =
                from line in uow.GetTable<SaleQuoteLineBase>().OfType<SaleQuoteTimeBillingLine>()
				join act in uow.GetTable<Activity>() on line.ActivityId equals act.RecordID
				where line.ParentSaleQuoteId == templateId
				select new SaleLineProjection { Activity = act };

			// ToList runs the query while the unit of work is still open.
			return templates.ToList();
		}
    }
}

#pragma warning restore 1591
