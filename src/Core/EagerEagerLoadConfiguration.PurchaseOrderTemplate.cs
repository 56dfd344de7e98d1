/*
 * Registers eager-loading rules for purchase order templates, their line types and purchase
 * quotes. Each rule is keyed by entity type and takes a query, returning it with Include and
 * ThenInclude paths so the related tax code data loads in the same query.
 */
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
	internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
	{
		/// <summary>
		/// Each entry is keyed by the entity type.
		/// </summary>
		private void RegisterPurchaseOrderTemplateIncludes()
		{
			// The same TaxCode navigation is included three times because each ThenInclude branch
			// needs its own Include chain in EF Core; the navigation itself is loaded only once.
			RegisterIncludes<PurchaseOrderLineTemplate>(q => q
				.Include(l => l.TaxCode).ThenInclude(t => t.ConsoliDatedTaxCode_Owner_TaxCode)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodeCollectedAccount)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodePaidAccount));

			// The cast inside Include is EF Core's derived-type include syntax, so only lines of
			// the financial type get their TaxCode loaded.
			RegisterIncludes<PurchaseOrderLineTemplateBase>(q => q
				.Include(l => ((PurchaseOrderFinancialLineTemplate)l).TaxCode).ThenInclude(t => t.ConsoliDatedTaxCode_Owner_TaxCode)
				.Include(l => ((PurchaseOrderFinancialLineTemplate)l).TaxCode).ThenInclude(t => t.TaxCodeCollectedAccount)
				.Include(l => ((PurchaseOrderFinancialLineTemplate)l).TaxCode).ThenInclude(t => t.TaxCodePaidAccount));

			RegisterIncludes<PurchaseOrderMiscellaneousLineTemplate>(q => q
				.Include(l => l.TaxCode).ThenInclude(t => t.ConsoliDatedTaxCode_Owner_TaxCode)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodeCollectedAccount)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodePaidAccount));

			RegisterIncludes<PurchaseOrderProfessionalLineTemplate>(q => q
				.Include(l => l.TaxCode).ThenInclude(t => t.ConsoliDatedTaxCode_Owner_TaxCode)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodeCollectedAccount)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodePaidAccount));

			// Goes from the template's line collection through the financial-line cast to reach
			// each line's tax code, then adds Term.
			RegisterIncludes<PurchaseOrderTemplate>(q => q
				.Include(e => e.PurchaseOrderLineTemplate)
				.ThenInclude(l => ((PurchaseOrderFinancialLineTemplate) l).TaxCode).ThenInclude(t => t.ConsoliDatedTaxCode_Owner_TaxCode)
				.Include(e => e.PurchaseOrderLineTemplate)
				.ThenInclude(l => ((PurchaseOrderFinancialLineTemplate) l).TaxCode).ThenInclude(t => t.TaxCodeCollectedAccount)
				.Include(e => e.PurchaseOrderLineTemplate)
				.ThenInclude(l => ((PurchaseOrderFinancialLineTemplate) l).TaxCode).ThenInclude(t => t.TaxCodePaidAccount)
				.Include(e => e.Term));

			// Quotes load their lines, term and properties one level deep, with no tax code paths.
			RegisterIncludes<PurchaseQuote>(q => q
				.Include(e => e.PurchaseQuoteLine)
				.Include(e => e.Term)
				.Include(e => e.PurchaseQuoteProperty));
		}
	}
}
