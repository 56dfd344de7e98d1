/*
 * Adds eager loading of each sale order line template's tax code, together with three related
 * navigations of that tax code, to Entity Framework Core queries. Each method handles one template
 * type, takes a query and returns it extended with the same include paths. The methods only
 * compose queries: nothing runs against the database until the caller enumerates the result.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using Microsoft.EntityFrameworkCore;


namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
    {
        private sealed partial class IncludeQueries
        {
            /// <summary>
            /// Include returns a new query rather than changing the argument, so callers must keep
            /// the returned value or the navigations are not loaded.
            /// </summary>
            internal IQueryable<SaleOrderFreightLineTemplate> IncludeFreightLineTemplateTaxCode(IQueryable<SaleOrderFreightLineTemplate> q)
            {
                // TaxCode is included again before each ThenInclude because ThenInclude always
                // continues from the most recent Include. EF Core merges the repeated TaxCode
                // paths into one, so the three navigations load as siblings under a single tax
                // code.
                return q.Include(l => l.TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount);
            }

            /// <summary>
            /// Follows the same pattern as the freight version, for item line templates.
            /// </summary>
            internal IQueryable<SaleOrderItemLineTemplate> IncludeItemLineTemplateTaxCode(IQueryable<SaleOrderItemLineTemplate> q)
            {
                return q.Include(l => l.TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount);
            }

            internal IQueryable<SaleOrderLineTemplate> IncludeLineTemplateTaxCode(IQueryable<SaleOrderLineTemplate> q)
            {
                return q.Include(l => l.TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount);
            }

            internal IQueryable<SaleOrderLineTemplateBase> IncludeLineTemplateBaseTaxCode(IQueryable<SaleOrderLineTemplateBase> q)
            {
                // The cast lets EF Core include a navigation declared on the derived type. Rows
                // that are not SaleOrderFinancialLineTemplate get nothing loaded for TaxCode.
                return q.Include(l => ((SaleOrderFinancialLineTemplate)l).TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(l => ((SaleOrderFinancialLineTemplate)l).TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(l => ((SaleOrderFinancialLineTemplate)l).TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount);
            }

            internal IQueryable<SaleOrderMiscellaneousLineTemplate> IncludeMiscellaneousLineTemplateTaxCode(IQueryable<SaleOrderMiscellaneousLineTemplate> q)
            {
                return q.Include(l => l.TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount);
            }

            /// <summary>
            /// Any navigation added here should also be added to the other template methods, so
            /// that every template type loads the same tax code data.
            /// </summary>
            internal IQueryable<SaleOrderProfessionalLineTemplate> IncludeProfessionalLineTemplateTaxCode(IQueryable<SaleOrderProfessionalLineTemplate> q)
            {
                return q.Include(l => l.TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount);
            }
        }
    }
}
