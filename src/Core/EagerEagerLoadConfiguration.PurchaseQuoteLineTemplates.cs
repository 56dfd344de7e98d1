/*
 * Registers, for seven purchase quote line template entity types, a lambda that shapes a query by
 * eager loading the line's TaxCode and three navigations reached from that TaxCode. Each lambda is
 * passed to RegisterIncludes from the base configuration class. The same three branches are loaded
 * in all seven registrations. Only the base type is different: it reaches TaxCode through a cast.
 */
using Microsoft.EntityFrameworkCore;

using VALNEVIK.Huxley.BusinessLayer.Entities;



namespace 
VALNEVIK.Huxley.
BusinessLayer.Core
{
    internal partial class EagerEagerLoadConfiguration : global::VALNEVIK.Huxley.DataAccessLayer.Data.EagerLoadConfiguration
    {
        private void 
RegisterPurchaseQuoteLineTemplateIncludes()
        {
            // TaxCode is included three times because ThenInclude continues only from the most
            // recent Include. Each sibling navigation under TaxCode therefore needs its own path.
            // EF Core merges the repeated TaxCode paths into one.
            RegisterIncludes<PurchaseQuoteFinancialLineTemplate>(q => 
#line hidden
            q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => e.TaxCodePaidAccount));

            // This is the same chain as the financial line. It is typed against the freight line,
            // so TaxCode resolves on that entity directly, without a cast.
            RegisterIncludes<PurchaseQuoteFreightLineTemplate>(q => 
#line hidden
            q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodePaidAccount));

            RegisterIncludes<PurchaseQuoteItemLineTemplate>(q => 
#line hidden
            
q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodePaidAccount));

            RegisterIncludes<PurchaseQuoteLineTemplate>(q => 
#line hidden
            q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => 
l.TaxCode).ThenInclude((e) => e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodePaidAccount));

            // The cast is EF Core's include-on-derived-type form. The TaxCode branches load only
            // for rows that are PurchaseQuoteFinancialLineTemplate. Other rows in a base-typed
            // query get no TaxCode from this chain.
            RegisterIncludes<PurchaseQuoteLineTemplateBase>(q => 
#line hidden
            q.Include((l) => ((PurchaseQuoteFinancialLineTemplate)l).TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) 
=> ((PurchaseQuoteFinancialLineTemplate)l).TaxCode).ThenInclude((e) => e.TaxCodeCollectedAccount).Include((l) => 
((PurchaseQuoteFinancialLineTemplate)l).TaxCode).ThenInclude((e) => e.TaxCodePaidAccount));

            RegisterIncludes<PurchaseQuoteMiscellaneousLineTemplate>(q => 
#line hidden
            q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => l.TaxCode).ThenInclude((e) 
=> e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => e.TaxCodePaidAccount));

            RegisterIncludes<PurchaseQuoteProfessionalLineTemplate>(q => 
#line hidden
            
q.Include((l) => l.TaxCode).ThenInclude((e) => e.ConsoliDatedTaxCode_Owner_TaxCode).Include((l) => l.TaxCode).ThenInclude((e) => 
e.TaxCodeCollectedAccount).Include((l) => l.TaxCode).ThenInclude((e) => e.TaxCodePaidAccount));
        }
    }
}
