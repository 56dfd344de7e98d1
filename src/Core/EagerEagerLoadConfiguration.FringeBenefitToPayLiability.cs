/*
 * Helpers that add Entity Framework Core eager-loading paths to queries over business entities, so
 * related rows come back with the root rows in the same query instead of being loaded later. Each
 * method takes an IQueryable, appends Include and ThenInclude calls, and returns the composed
 * query without running it; the database is hit only when the caller enumerates the result. The
 * methods share no state and can be combined in any order, since each only widens what the query
 * loads.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Core;

using System.Linq;
using Microsoft.EntityFrameworkCore;
using global::VALNEVIK.Huxley.BusinessLayer.Entities;
using global::VALNEVIK.Huxley.DataAccessLayer.Data;

internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
{
    private sealed partial class IncludeQueries
    {
        /// <summary>
        /// Loads the payroll category map for each field; NameablePaymentSummaryField further down
        /// loads a navigation of the same name.
        /// </summary>
        internal IQueryable<FringeBenefitPaymentSummaryField> IncludeFringeBenefitPaymentSummaryFieldMaps(IQueryable<FringeBenefitPaymentSummaryField> q)
        {
            return q.Include(r => r.ReportablePaymentSummaryFieldPayrollCategoryMap);
        }

        internal IQueryable<GeneralAccountingEvent> IncludeGeneralAccountingEventLines(IQueryable<GeneralAccountingEvent> q)
        {
            // Both Include calls start from the event root, so lines and properties are loaded
            // side by side rather than one nested under the other.
            return q.Include(e => e.BusinessEventLine)
                    .Include(e => e.EventProperty);
        }

        internal IQueryable<GeneralAccountingEventTemplate> IncludeGeneralAccountingEventTemplateLines(IQueryable<GeneralAccountingEventTemplate> q)
        {
            return q.Include(e => e.BusinessEventLineTemplate)
                    .Include(e => e.EventTemplateProperty);
        }

        internal IQueryable<IdentifierSequence> IncludeIdentifierSequenceNumber(IQueryable<IdentifierSequence> q)
        {
            // The cast lets Include reach a navigation declared only on the derived
            // AccountIdentifierSequence type; rows of other IdentifierSequence types come back
            // with nothing extra loaded.
            return q.Include(a => ((AccountIdentifierSequence)a).SequenceNumber);
        }

        internal IQueryable<InventoriedItem> IncludeInventoriedItemAutoBuilds(IQueryable<InventoriedItem> q)
        {
            // ThenInclude continues from ItemAutoBuild, so the path loads each auto-build and then
            // that build's lines.
            return q.Include(c => c.ItemAutoBuild)
                    .ThenInclude(c => c.ItemAutoBuildLine);
        }

        internal IQueryable<InventoryAdjustmentEvent> IncludeInventoryAdjustmentEventLines(IQueryable<InventoryAdjustmentEvent> q)
        {
            return q.Include(e => e.AdjustmentInventoryEventLine)
                    .Include(e => e.EventProperty);
        }

        internal IQueryable<InventoryAdjustmentEventTemplate> IncludeInventoryAdjustmentEventTemplateProperties(IQueryable<InventoryAdjustmentEventTemplate> q)
        {
            return q.Include(e => e.EventTemplateProperty);
        }

        internal IQueryable<Item> IncludeItemDetails(IQueryable<Item> q)
        {
            // Each Include restarts at Item while ThenInclude goes one level deeper on the current
            // path: InventoriedItem leads to ItemAutoBuild and then ItemAutoBuildLine, SoldItem
            // leads to its price matrix lines, and the last four are loaded straight from Item.
            // Removing a ThenInclude drops only the levels below it.
            return q.Include(c => c.InventoriedItem)
                    .ThenInclude(c => c.ItemAutoBuild)
                    .ThenInclude(c => c.ItemAutoBuildLine)
                    .Include(c => c.SoldItem)
                    .ThenInclude(c => c.SoldItemPriceMatrixLine)
                    .Include(c => c.PurchasedItem)
                    .Include(c => c.ItemHistoryLine)
                    .Include(c => c.ItemCustomFieldValue)
                    .Include(c => c.InventoryCustomListValue);
        }

        internal IQueryable<ItemAutoBuild> IncludeItemAutoBuildLines(IQueryable<ItemAutoBuild> q)
        {
            return q.Include(c => c.ItemAutoBuildLine);
        }

        internal IQueryable<JournalTransaction> IncludeJournalLines(IQueryable<JournalTransaction> q)
        {
            return q.Include(e => e.JournalLine);
        }

        internal IQueryable<Location> IncludeLocationAddress(IQueryable<Location> q)
        {
            return q.Include(location => location.Address);
        }

        internal IQueryable<NameablePaymentSummaryField> IncludeNameablePaymentSummaryFieldMaps(IQueryable<NameablePaymentSummaryField> q)
        {
            return q.Include(r => r.ReportablePaymentSummaryFieldPayrollCategoryMap);
        }

        internal IQueryable<PayBillEvent> IncludePayBillEventLines(IQueryable<PayBillEvent> q)
        {
            return q.Include(e => e.BusinessEventLine)
                    .Include(e => e.EventProperty);
        }

        internal IQueryable<PayLiabilityEvent> IncludePayLiabilityEventLines(IQueryable<PayLiabilityEvent> q)
        {
            // Unlike the bill and general accounting versions, this one also loads Record under
            // each business event line through ThenInclude.
            return q.Include(e => e.BusinessEventLine)
                    .ThenInclude(e => e.Record)
                    .Include(e => e.EventProperty);
        }

        internal IQueryable<PayLiabilityEventDeductionLine> IncludePayLiabilityDeductionLineRecords(IQueryable<PayLiabilityEventDeductionLine> q)
        {
            return q.Include(e => e.Record);
        }

        internal IQueryable<PayLiabilityEventExpenseLine> IncludePayLiabilityExpenseLineRecords(IQueryable<PayLiabilityEventExpenseLine> q)
        {
            return q.Include(e => e.Record);
        }

        internal IQueryable<PayLiabilityEventLineBase> IncludePayLiabilityLineRecords(IQueryable<PayLiabilityEventLineBase> q)
        {
            // Querying through the base line type applies the Record include to whichever derived
            // line types the query returns, while the methods around it do the same for one line
            // type each.
            return q.Include(e => e.Record);
        }

        internal IQueryable<PayLiabilityEventSuperannuationDeductionAfterTaxLine> IncludePayLiabilitySuperannuationAfterTaxLineRecords(IQueryable<PayLiabilityEventSuperannuationDeductionAfterTaxLine> q)
        {
            return q.Include(e => e.Record);
        }

        internal IQueryable<PayLiabilityEventSuperannuationDeductionBeforeTaxLine> IncludePayLiabilitySuperannuationBeforeTaxLineRecords(IQueryable<PayLiabilityEventSuperannuationDeductionBeforeTaxLine> q)
        {
            return q.Include(e => e.Record);
        }

        internal IQueryable<PayLiabilityEventSuperannuationExpenseLine> IncludePayLiabilitySuperannuationExpenseLineRecords(IQueryable<PayLiabilityEventSuperannuationExpenseLine> q)
        {
            return q.Include(e => e.Record);
        }

        internal IQueryable<PayLiabilityEventTaxLine> IncludePayLiabilityTaxLineRecords(IQueryable<PayLiabilityEventTaxLine> q)
        {
            return q.Include(e => e.Record);
        }
    }
}
