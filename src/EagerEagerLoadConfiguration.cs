using Microsoft.EntityFrameworkCore;

using VALNEVIK.Huxley.BusinessLayer.Entities;



namespace NonDefaultNamespace.
VALNEVIK.Huxley.
BusinessLayer.Core
{
    internal partial class EagerEagerLoadConfiguration : global::VALNEVIK.Huxley.DataAccessLayer.Data.EagerLoadConfiguration
    {
        /// <summary>
        /// Every purchase quote line template kind gets the same tax code graph, so a new kind or a
        /// new tax code navigation should be added to each query here.
        /// </summary>
        private void 
InstrumentationExtension(object[] args)
        {
            // TaxCode is included again before each ThenInclude because each chain starts from the
            // root, and one ThenInclude can follow only one path. Repeating TaxCode does not load
            // it twice.
            PurchaseQuoteFinancialLineTemplate.Definition.Query = q => 
#line hidden
            q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => e.TaxCodePaidAccount);

            PurchaseQuoteFreightLineTemplate.Definition.Query = q => 
#line hidden
            q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodePaidAccount);

            PurchaseQuoteItemLineTemplate.Definition.Query = q => 
#line hidden
            
q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodePaidAccount);

            PurchaseQuoteLineTemplate.Definition.Query = q => 
#line hidden
            q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => 
l.TaxCode).ThenInclude((e) => e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodePaidAccount);

            // The cast is how an Include reaches a derived type's navigation, so a query over the
            // base type loads the tax code and its related data only for rows that are financial
            // line templates. Rows of any other kind come back without these navigations.
            PurchaseQuoteLineTemplateBase.Definition.Query = q => 
#line hidden
            q.Include((l) => ((PurchaseQuoteFinancialLineTemplate)l).TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) 
=> ((PurchaseQuoteFinancialLineTemplate)l).TaxCode).ThenInclude((e) => e.TaxCodeCollectedAccount).Include((l) => 
((PurchaseQuoteFinancialLineTemplate)l).TaxCode).ThenInclude((e) => e.TaxCodePaidAccount);

            PurchaseQuoteMiscellaneousLineTemplate.Definition.Query = q => 
#line hidden
            q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => l.TaxCode).ThenInclude((e) 
=> e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => e.TaxCodePaidAccount);

            PurchaseQuoteProfessionalLineTemplate.Definition.Query = q => 
#line hidden
            
q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => e.TaxCodePaidAccount);
        }
    }
}
