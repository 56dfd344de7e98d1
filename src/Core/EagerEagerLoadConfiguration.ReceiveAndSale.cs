/*
 * Registers, for each of several receive, sale, purchase-quote and report entity types, a
 * query-shaping lambda that adds Entity Framework Core Include and ThenInclude calls to that
 * type's queries. Each lambda is handed to the inherited RegisterIncludes under the entity type
 * named in its generic argument.
 */
#region Generated Code
namespace VALNEVIK.Huxley.BusinessLayer.Core {
    using System=global::System;
    using global::VALNEVIK.Huxley.DataAccessLayer.Data;

    using System.Linq.Expressions;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Query;

    using global::VALNEVIK.Huxley.BusinessLayer.Entities;


    internal partial class EagerEagerLoadConfiguration : global::VALNEVIK.Huxley.DataAccessLayer.Data.EagerLoadConfiguration {
        /// <summary>
        /// Each entry registers the related records a query
        /// for that entity type loads in the same round trip; navigations left out here stay
        /// unloaded for queries of that type.
        /// </summary>
        private void RegisterReceiveAndSaleIncludes() {

            // Include(PurchaseQuoteLineTemplate) appears three times because each ThenInclude
            // chain reaches only one leaf, so each of the three TaxCode branches restarts from the
            // root. The cast makes EF Core load TaxCode only for lines that are
            // PurchaseQuoteFinancialLineTemplate; other line types get no TaxCode.
            RegisterIncludes<global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuoteTemplate>(q => q.Include(e => e.PurchaseQuoteLineTemplate).ThenInclude(l => ((PurchaseQuoteFinancialLineTemplate)l).TaxCode).ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode).Include(e => e.PurchaseQuoteLineTemplate).ThenInclude(l => ((PurchaseQuoteFinancialLineTemplate)l).TaxCode).ThenInclude(e => e.TaxCodeCollectedAccount).Include(e => e.PurchaseQuoteLineTemplate).ThenInclude(l => ((PurchaseQuoteFinancialLineTemplate)l).TaxCode).ThenInclude(e => e.TaxCodePaidAccount).Include(e => e.Term));

            // Loads only the event's own lines and properties one level deep; nothing beneath
            // ReceiveItemEventLine is fetched here.
            RegisterIncludes<global::VALNEVIK.Huxley.BusinessLayer.Entities.ReceiveItemEvent>(q => q.Include(e => e.ReceiveItemEventLine).Include(e => e.EventProperty));

            RegisterIncludes<global::VALNEVIK.Huxley.BusinessLayer.Entities.ReceiveItemEventTemplate>(q => q.Include(e => e.EventTemplateProperty));

            // Payment and refund events below register the same three navigations.
            RegisterIncludes<global::VALNEVIK.Huxley.BusinessLayer.Entities.ReceivePaymentEvent>(q => q.Include(e => e.BusinessEventLine).Include(e => e.PaymentDetails).Include(e => e.EventProperty));

            RegisterIncludes<global::VALNEVIK.Huxley.BusinessLayer.Entities.ReceiveRefundEvent>(q => q.Include(e => e.BusinessEventLine).Include(e => e.PaymentDetails).Include(e => e.EventProperty));

            RegisterIncludes<global::VALNEVIK.Huxley.BusinessLayer.Entities.ReportablePaymentSummaryField>(q => q.Include(r => r.ReportablePaymentSummaryFieldPayrollCategoryMap));

            RegisterIncludes<global::VALNEVIK.Huxley.BusinessLayer.Entities.ReportBatch>(q => q.Include(e => e.ReportBatchLine));

            // Term, lines and properties are independent single-level includes, so their order
            // does not change what is loaded.
            RegisterIncludes<global::VALNEVIK.Huxley.BusinessLayer.Entities.SaleEvent>(q => q.Include(e => e.Term).Include(e => e.BusinessEventLine).Include(e => e.EventProperty));

            RegisterIncludes<global::VALNEVIK.Huxley.BusinessLayer.Entities.SaleEventTemplate>(q => q.Include(e => e.BusinessEventLineTemplate).Include(e => e.Term).Include(e => e.EventTemplateProperty));

            RegisterIncludes<global::VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrder>(q => q.Include(e => e.SaleOrderLine).Include(e => e.Term).Include(e => e.SaleOrderProperty));

            // Uses the same three TaxCode branches as the purchase quote template, but needs no
            // cast because the query's root is already this line type.
            RegisterIncludes<global::VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderFinancialLineTemplate>(q => q.Include(l => l.TaxCode).ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode).Include(l => l.TaxCode).ThenInclude(e => e.TaxCodeCollectedAccount).Include(l => l.TaxCode).ThenInclude(e => e.TaxCodePaidAccount));

        }
    }
}






#endregion
