/*
 * Builds the eager-loading shape for sale order templates, sale quotes and several line-template
 * types by adding Entity Framework Core Include and ThenInclude calls to a query. Each helper
 * takes a query and returns a new one with the extra includes, leaving the input as it was, so a
 * caller must query through the returned value. Nothing runs against the database here; related
 * rows load only when the returned query is executed.
 */
using System.Linq;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using Microsoft.EntityFrameworkCore;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
    {
        /// <summary>
        /// Loads the template's lines and, for each financial line, its tax code with three of the
        /// tax code's relations, plus the template's term.
        /// </summary>
        private static IQueryable<SaleOrderTemplate> IncludeSaleOrderTemplateRelations(IQueryable<SaleOrderTemplate> q)
        {
            // Each ThenInclude chain follows a single path, so the line navigation is included
            // again to branch off to each tax-code relation; the cast limits the tax code to
            // financial lines, and lines of other types load without it.
            return q.Include(e => e.SaleOrderLineTemplate)
                    .ThenInclude(l => ((SaleOrderFinancialLineTemplate)l).TaxCode)
                    .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                    .Include(e => e.SaleOrderLineTemplate)
                    .ThenInclude(l => ((SaleOrderFinancialLineTemplate)l).TaxCode)
                    .ThenInclude(e => e.TaxCodeCollectedAccount)
                    .Include(e => e.SaleOrderLineTemplate)
                    .ThenInclude(l => ((SaleOrderFinancialLineTemplate)l).TaxCode)
                    .ThenInclude(e => e.TaxCodePaidAccount)
                    .Include(e => e.Term);
        }

        private static IQueryable<SaleOrderTimeBillingLineTemplate> IncludeSaleOrderTimeBillingLineTemplateTaxCode(IQueryable<SaleOrderTimeBillingLineTemplate> q)
        {
            // Three Include and ThenInclude pairs load three separate relations of the same tax
            // code; the same pattern repeats in the quote line-template helpers below.
            return q.Include(l => l.TaxCode)
                    .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                    .Include(l => l.TaxCode)
                    .ThenInclude(e => e.TaxCodeCollectedAccount)
                    .Include(l => l.TaxCode)
                    .ThenInclude(e => e.TaxCodePaidAccount);
        }

        private static IQueryable<SaleQuote> IncludeSaleQuoteRelations(IQueryable<SaleQuote> q)
        {
            // Loads three sibling relations one level deep; the quote lines come without their tax
            // codes.
            return q.Include(e => e.SaleQuoteLine)
                    .Include(e => e.Term)
                    .Include(e => e.SaleQuoteProperty);
        }

        private static IQueryable<SaleQuoteFinancialLineTemplate> IncludeSaleQuoteFinancialLineTemplateTaxCode(IQueryable<SaleQuoteFinancialLineTemplate> q)
        {
            return q.Include(l => l.TaxCode)
                    .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                    .Include(l => l.TaxCode)
                    .ThenInclude(e => e.TaxCodeCollectedAccount)
                    .Include(l => l.TaxCode)
                    .ThenInclude(e => e.TaxCodePaidAccount);
        }

        private static IQueryable<SaleQuoteFreightLineTemplate> IncludeSaleQuoteFreightLineTemplateTaxCode(IQueryable<SaleQuoteFreightLineTemplate> q)
        {
            return q.Include(l => l.TaxCode)
                    .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                    .Include(l => l.TaxCode)
                    .ThenInclude(e => e.TaxCodeCollectedAccount)
                    .Include(l => l.TaxCode)
                    .ThenInclude(e => e.TaxCodePaidAccount);
        }

        private static IQueryable<SaleQuoteItemLineTemplate> IncludeSaleQuoteItemLineTemplateTaxCode(IQueryable<SaleQuoteItemLineTemplate> q)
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
