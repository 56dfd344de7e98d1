/*
 * Registers Entity Framework Core include paths so that queries for pay, payroll, pay run,
 * superannuation and purchase entities load their related rows in the same query. Each method
 * passes one entity type and a query-shaping lambda to RegisterIncludes, chaining Include for
 * direct navigations and ThenInclude for navigations one level further down.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    using global::VALNEVIK.Huxley.BusinessLayer.Entities;
    using global::VALNEVIK.Huxley.DataAccessLayer.Data;
    using Microsoft.EntityFrameworkCore;

    internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
    {
        private void ConfigurePayRefundEventEagerLoadPaths()
        {
            RegisterIncludes<PayRefundEvent>(q => q.Include(e => e.BusinessEventLine)
                .Include(e => e.EventProperty));
        }

        private void ConfigurePayrollCategoryEagerLoadPaths()
        {
            // The cast inside Include is EF Core's way of including a navigation that exists only
            // on a derived type; entities of other types in the result are loaded without it.
            RegisterIncludes<PayrollCategory>(q => q.Include(p => p.ExemptPayrollCategoryMap)
                .Include(e => ((EntitlementPayrollCategory)e).LinkedPayrollCategoryMap));
        }

        private void ConfigurePayrollCategoryBaseEagerLoadPaths()
        {
            // Queries against the base type use casts to both derived types, so each row gets
            // whichever of the two maps its concrete type has.
            RegisterIncludes<PayrollCategoryBase>(q => q.Include(e => ((EntitlementPayrollCategory)e).LinkedPayrollCategoryMap)
                .Include(p => ((PayrollCategory)p).ExemptPayrollCategoryMap));
        }

        private void ConfigurePayRunEagerLoadPaths()
        {
            // ThenInclude always extends the most recent Include, so ProcessPayrollEmployeeFilter
            // is included twice to branch to two children; EF Core merges the repeated Include
            // into one join rather than loading the filter twice.
            RegisterIncludes<PayRun>(q => q.Include(e => e.ProcessPayrollEmployeeFilter)
                .ThenInclude(e => e.PayRunCustomListValue)
                .Include(e => e.ProcessPayrollEmployeeFilter)
                .ThenInclude(e => e.PayRunEmployeeClassification)
                .Include(e => e.PayRunTimesheetSelection));
        }

        private void ConfigurePaySuperannuationEventEagerLoadPaths()
        {
            RegisterIncludes<PaySuperannuationEvent>(q => q.Include(e => e.PaySuperannuationEventLine)
                .Include(e => e.EventProperty));
        }

        private void ConfigureProcessPayrollEmployeeFilterEagerLoadPaths()
        {
            // Loading the filter on its own brings the same two children that a pay run loads
            // through it.
            RegisterIncludes<ProcessPayrollEmployeeFilter>(q => q.Include(e => e.PayRunCustomListValue)
                .Include(e => e.PayRunEmployeeClassification));
        }

        private void ConfigurePurchaseEventEagerLoadPaths()
        {
            RegisterIncludes<PurchaseEvent>(q => q.Include(e => e.BusinessEventLine)
                .Include(e => e.Term)
                .Include(e => e.EventProperty));
        }

        private void ConfigurePurchaseEventTemplateEagerLoadPaths()
        {
            // The template mirrors the purchase event's paths, using the template variants of the
            // line and property navigations.
            RegisterIncludes<PurchaseEventTemplate>(q => q.Include(e => e.BusinessEventLineTemplate)
                .Include(e => e.Term)
                .Include(e => e.EventTemplateProperty));
        }

        private void ConfigurePurchaseOrderEagerLoadPaths()
        {
            RegisterIncludes<PurchaseOrder>(q => q.Include(e => e.PurchaseOrderLine)
                .Include(e => e.Term)
                .Include(e => e.PurchaseOrderProperty));
        }

        private void ConfigurePurchaseOrderFinancialLineTemplateEagerLoadPaths()
        {
            // TaxCode is repeated before each ThenInclude so the consolidated tax code and both
            // tax accounts all load under the one tax code.
            RegisterIncludes<PurchaseOrderFinancialLineTemplate>(q => q.Include(l => l.TaxCode)
                .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodeCollectedAccount)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodePaidAccount));
        }

        private void ConfigurePurchaseOrderFreightLineTemplateEagerLoadPaths()
        {
            // The freight line template loads the same tax code paths as the financial line
            // template.
            RegisterIncludes<PurchaseOrderFreightLineTemplate>(q => q.Include(l => l.TaxCode)
                .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodeCollectedAccount)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodePaidAccount));
        }

        private void ConfigurePurchaseOrderItemLineTemplateEagerLoadPaths()
        {
            // The item line template loads the same tax code paths as well.
            RegisterIncludes<PurchaseOrderItemLineTemplate>(q => q.Include(l => l.TaxCode)
                .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodeCollectedAccount)
                .Include(l => l.TaxCode)
                .ThenInclude(e => e.TaxCodePaidAccount));
        }
    }
}
