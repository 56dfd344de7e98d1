namespace NonDefaultNamespace.VALNEVIK.Huxley.BusinessLayer.Core
{
    using global::VALNEVIK.Huxley.BusinessLayer.Entities;
    using global::VALNEVIK.Huxley.DataAccessLayer.Data;
    using Microsoft.EntityFrameworkCore;

    internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
    {
        partial void ConfigurePayRefundEventEagerLoadPaths()
        {
            // Loads the event lines and properties in one query under the named path, so callers
            // asking for that path never lazily load these collections.
            Add(q =>q.Include(e => e.BusinessEventLine)
                .Include(e => e.EventProperty), global::VALNEVIK.Huxley.BusinessLayer.Entities.PayRefundEvent.EagerLoadPath.Path_WithEventLine_And_EventProperty);
        }

        partial void ConfigurePayrollCategoryEagerLoadPaths()
        {
            // The cast in Include lets the query load a navigation that exists only on the
            // EntitlementPayrollCategory subtype; rows of other types just leave it unloaded.
            Add(q =>q.Include(p => p.ExemptPayrollCategoryMap)
                .Include(e => ((EntitlementPayrollCategory)e).LinkedPayrollCategoryMap), global::VALNEVIK.Huxley.BusinessLayer.Entities.PayrollCategory.EagerLoadPath.WithLinkedPayrollCategoryMapsAndExemptPayrollCategoryMaps);
        }

        partial void ConfigurePayrollCategoryBaseEagerLoadPaths()
        {
            // Both maps sit on derived types, so each Include casts; this path still loads the
            // linked maps even though its name mentions exempt maps only.
            Add(q =>q.Include(e => ((EntitlementPayrollCategory)e).LinkedPayrollCategoryMap)
                .Include(p => ((PayrollCategory)p).ExemptPayrollCategoryMap), global::VALNEVIK.Huxley.BusinessLayer.Entities.PayrollCategoryBase.EagerLoadPath.WithExemptOnlyMaps);
        }

        partial void ConfigurePayRunEagerLoadPaths()
        {
            // ProcessPayrollEmployeeFilter is repeated because ThenInclude continues only the
            // latest Include; the two filter collections are siblings, not nested under each
            // other.
            Add(q =>q.Include(e => e.ProcessPayrollEmployeeFilter)
                .ThenInclude(e => e.PayRunCustomListValue)
                .Include(e => e.ProcessPayrollEmployeeFilter)
                .ThenInclude(e => e.PayRunEmployeeClassification)
                .Include(e => e.PayRunTimesheetSelection), global::VALNEVIK.Huxley.BusinessLayer.Entities.PayRun.EagerLoadPath.Path_WithFilterCollections);
        }

        partial void ConfigurePaySuperannuationEventEagerLoadPaths()
        {
            Add(q =>q.Include(e => e.PaySuperannuationEventLine)
                .Include(e => e.EventProperty), global::VALNEVIK.Huxley.BusinessLayer.Entities.PaySuperannuationEvent.EagerLoadPath.Path_WithEventLine_And_EventProsperty);
        }

        partial void ConfigureProcessPayrollEmployeeFilterEagerLoadPaths()
        {
            Add(q =>q.Include(e => e.PayRunCustomListValue)
                .Include(e => e.PayRunEmployeeClassification), global::VALNEVIK.Huxley.BusinessLayer.Entities.ProcessPayrollEmployeeFilter.EagerLoadPath.Path_WithCollection);
        }

        partial void ConfigurePurchaseEventEagerLoadPaths()
        {
            Add(q =>q.Include(e => e.BusinessEventLine)
                .Include(e => e.Term)
                .Include(e => e.EventProperty), global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEvent.EagerLoadPath.Path_WithEventLine_And_Term_And_EventProsperty);
        }

        partial void ConfigurePurchaseEventTemplateEagerLoadPaths()
        {
            Add(q =>q.Include(e => e.BusinessEventLineTemplate)
                .Include(e => e.Term)
                .Include(e => e.EventTemplateProperty), global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEventTemplate.EagerLoadPath.Path_WithEventLine_And_Term_And_EventTemplateProsperty);
        }

        partial void ConfigurePurchaseOrderEagerLoadPaths()
        {
            Add(q =>q.Include(e => e.PurchaseOrderLine)
                .Include(e => e.Term)
                .Include(e => e.PurchaseOrderProperty), global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseOrder.EagerLoadPath.Path_WithEventLine_And_Term_And_Property);
        }

        partial void ConfigurePurchaseOrderFinancialLineTemplateEagerLoadPaths()
        {
            // Each ThenInclude continues only the Include directly before it, so TaxCode is
            // included again before each branch; a single Include(TaxCode) chain would nest the
            // accounts under the consolidated code instead.
            Add(q => q.Include(l => l.TaxCode)
                .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodeCollectedAccount)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodePaidAccount), global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseOrderFinancialLineTemplate.EagerLoadPath.Path_WithTaxCodeAndAccounts);
        }

        partial void ConfigurePurchaseOrderFreightLineTemplateEagerLoadPaths()
        {
            // Same three TaxCode branches as the financial line template, so these templates come
            // back with the tax code, its consolidated code and both accounts.
            Add(q => q.Include(l => l.TaxCode)
                .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodeCollectedAccount)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodePaidAccount), global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseOrderFreightLineTemplate.EagerLoadPath.Path_WithTaxCodeAndAccounts);
        }

        partial void ConfigurePurchaseOrderItemLineTemplateEagerLoadPaths()
        {
            // Same three TaxCode branches as the other order line templates, so item lines load
            // the tax code together with its collected and paid accounts.
            Add(q => q.Include(l => l.TaxCode)
                .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodeCollectedAccount)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodePaidAccount), global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseOrderItemLineTemplate.EagerLoadPath.Path_WithTaxCodeAndAccounts);
        }
    }
}
