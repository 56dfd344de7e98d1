/*
 * Builds eager-loading query shapes for sale quote templates and their line templates. Each method
 * takes a query, adds Entity Framework Core Include and ThenInclude paths, and returns the
 * combined query without running it, so the related rows load with the main rows once the result
 * is enumerated. Every line-template method loads the tax code with its consolidated owner,
 * collected account and paid account. The quote template method reaches the same tax code data
 * through its line collection and also loads its term.
 */
using System.Collections;
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    /// <summary>
    /// Defines an eager loading configuration for specific Entities.
    /// </summary>
    internal partial class EagerEagerLoadConfiguration : global::VALNEVIK.Huxley.DataAccessLayer.Data.EagerLoadConfiguration
    {
        private static IQueryable<SaleQuoteLineTemplate> EagerLoadSaleQuoteLineTemplate(IQueryable<SaleQuoteLineTemplate> query)
        {
            // ThenInclude only extends the most recent Include, so TaxCode is included again
            // before each sibling navigation; Entity Framework Core merges the repeated TaxCode
            // paths into one.
            return query.Include(l => l.TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount);
        }

        private static IQueryable<SaleQuoteLineTemplateBase> EagerLoadSaleQuoteLineTemplateBase(IQueryable<SaleQuoteLineTemplateBase> query)
        {
            // The cast applies the TaxCode paths only to rows that are
            // SaleQuoteFinancialLineTemplate; rows of other line types still load, but without a
            // tax code fetched.
            return query.Include(l => ((SaleQuoteFinancialLineTemplate)l).TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(l => ((SaleQuoteFinancialLineTemplate)l).TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(l => ((SaleQuoteFinancialLineTemplate)l).TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount);
        }

        private static IQueryable<SaleQuoteMiscellaneousLineTemplate> EagerLoadSaleQuoteMiscellaneousLineTemplate(IQueryable<SaleQuoteMiscellaneousLineTemplate> query)
        {
            // Same three tax code paths as the plain line template, here typed for miscellaneous
            // lines.
            return query.Include(l => l.TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount);
        }

        private static IQueryable<SaleQuoteProfessionalLineTemplate> EagerLoadSaleQuoteProfessionalLineTemplate(IQueryable<SaleQuoteProfessionalLineTemplate> query)
        {
            // Same tax code paths, typed for professional lines.
            return query.Include(l => l.TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount);
        }

        private static IQueryable<SaleQuoteTemplate> EagerLoadSaleQuoteTemplate(IQueryable<SaleQuoteTemplate> query)
        {
            // The tax code paths run through the line collection with the same cast as the
            // base-line method, so only financial lines get a tax code; the collection is included
            // again for each sibling navigation, and Term is a separate top-level path added last.
            return query.Include(e => e.SaleQuoteLineTemplate)
                        .ThenInclude<SaleQuoteTemplate, ICollection<SaleQuoteLineTemplateBase>, TaxCode>(l => ((SaleQuoteFinancialLineTemplate)l).TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(e => e.SaleQuoteLineTemplate)
                        .ThenInclude<SaleQuoteTemplate, ICollection<SaleQuoteLineTemplateBase>, TaxCode>(l => ((SaleQuoteFinancialLineTemplate)l).TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(e => e.SaleQuoteLineTemplate)
                        .ThenInclude<SaleQuoteTemplate, ICollection<SaleQuoteLineTemplateBase>, TaxCode>(l => ((SaleQuoteFinancialLineTemplate)l).TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount)
                        .Include(e => e.Term);
        }

        private static IQueryable<SaleQuoteTimeBillingLineTemplate> EagerLoadSaleQuoteTimeBillingLineTemplate(IQueryable<SaleQuoteTimeBillingLineTemplate> query)
        {
            // Same tax code paths again; only the query's element type differs from the other line
            // variants.
            return query.Include(l => l.TaxCode)
                        .ThenInclude(e => e.ConsoliDatedTaxCode_Owner_TaxCode)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodeCollectedAccount)
                        .Include(l => l.TaxCode)
                        .ThenInclude(e => e.TaxCodePaidAccount);
        }
    }
}
