using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace NonDefaultNamespace.VALNEVIK.Huxley.BusinessLayer.Core
{
	internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
	{
		/// <summary>
		/// Each entry is keyed by the entity's type name via nameof. Renaming a type changes its
		/// key along with it.
		/// </summary>
		public EagerEagerLoadConfiguration()
			: base()
		{
			// Each ThenInclude branch restarts at Include(TaxCode) because one chain follows a
			// single path. Dropping a repeated Include leaves that account or owner unloaded.
			Add<PurchaseOrderLineTemplate>(nameof(PurchaseOrderLineTemplate), q => q
				.Include(l => l.TaxCode).ThenInclude(t => t.ConsoliDatedTaxCode_Owner_TaxCode)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodeCollectedAccount)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodePaidAccount));

			// Rows are typed as the base, so the cast reaches TaxCode on financial line templates
			// only. Rows of other derived types are still returned, just without these loads.
			Add<PurchaseOrderLineTemplateBase>(nameof(PurchaseOrderLineTemplateBase), q => q
				.Include(l => ((PurchaseOrderFinancialLineTemplate)l).TaxCode).ThenInclude(t => t.ConsoliDatedTaxCode_Owner_TaxCode)
				.Include(l => ((PurchaseOrderFinancialLineTemplate)l).TaxCode).ThenInclude(t => t.TaxCodeCollectedAccount)
				.Include(l => ((PurchaseOrderFinancialLineTemplate)l).TaxCode).ThenInclude(t => t.TaxCodePaidAccount));

			Add<PurchaseOrderMiscellaneousLineTemplate>(nameof(PurchaseOrderMiscellaneousLineTemplate), q => q
				.Include(l => l.TaxCode).ThenInclude(t => t.ConsoliDatedTaxCode_Owner_TaxCode)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodeCollectedAccount)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodePaidAccount));

			Add<PurchaseOrderProfessionalLineTemplate>(nameof(PurchaseOrderProfessionalLineTemplate), q => q
				.Include(l => l.TaxCode).ThenInclude(t => t.ConsoliDatedTaxCode_Owner_TaxCode)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodeCollectedAccount)
				.Include(l => l.TaxCode).ThenInclude(t => t.TaxCodePaidAccount));

			// Order templates load their lines through the financial-line cast. Term is a separate
			// top-level path.
			Add<PurchaseOrderTemplate>(nameof(PurchaseOrderTemplate), q => q
				.Include(e => e.PurchaseOrderLineTemplate)
				.ThenInclude(l => ((PurchaseOrderFinancialLineTemplate) l).TaxCode).ThenInclude(t => t.ConsoliDatedTaxCode_Owner_TaxCode)
				.Include(e => e.PurchaseOrderLineTemplate)
				.ThenInclude(l => ((PurchaseOrderFinancialLineTemplate) l).TaxCode).ThenInclude(t => t.TaxCodeCollectedAccount)
				.Include(e => e.PurchaseOrderLineTemplate)
				.ThenInclude(l => ((PurchaseOrderFinancialLineTemplate) l).TaxCode).ThenInclude(t => t.TaxCodePaidAccount)
				.Include(e => e.Term));

			// Quote lines are loaded without tax codes.
			Add<PurchaseQuote>(nameof(PurchaseQuote), q => q
				.Include(e => e.PurchaseQuoteLine)
				.Include(e => e.Term)
				.Include(e => e.PurchaseQuoteProperty));
		}
	}
}
