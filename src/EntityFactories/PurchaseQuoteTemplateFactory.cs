/*
 * Builds purchase quote templates from purchase quotes. GetNewItem creates an empty template,
 * carries over the intended document action and hands off to Save2Template. Save2Template copies
 * the quote's header members and credit terms, discards the template's existing lines and rebuilds
 * one line template per quote line through GetLineByType. GetLineByType picks the template kind
 * from the quote line's exact runtime type and copies that kind's members across. When the quote
 * was shown with tax-inclusive amounts, financial line amounts and item unit amounts are restated
 * including tax, and the template records that it did so.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    class PurchaseQuoteTemplateFactory
    : AggregateFactory<ISAPIPurchaseQuoteTemplate, Entities.PurchaseQuoteTemplate>, 
      API.EntityFactories.IPurchaseQuoteTemplateFactory
    {
        public PurchaseQuoteTemplateFactory(Huxley.API.Configuration.IProductProfile profile)
        : base(profile)
        { }


        /// <summary>
        /// The runtime runs this once per type, before the first instance is created or a static
        /// member is used, so all eight interface-to-entity pairs are registered before any factory
        /// call.
        /// </summary>
        static PurchaseQuoteTemplateFactory()
        {
            // Register Aggregate type.
            RegisterType(typeof(Huxley.API.Entities.IPurchaseQuoteTemplate),
            typeof(Entities.PurchaseQuoteTemplate));
            RegisterType(typeof(Huxley.API.Entities.IPurchaseQuoteFreightLineTemplate),
            typeof(Entities.PurchaseQuoteFreightLineTemplate));
            RegisterType(typeof(Huxley.API.Entities.Lines.IPurchaseQuoteMiscellaneousLineTemplate),
            typeof(Entities.PurchaseQuoteMiscellaneousLineTemplate));
            RegisterType(typeof(Huxley.API.Entities.Lines.IPurchaseQuoteProfessionalLineTemplate),
            typeof(Entities.PurchaseQuoteProfessionalLineTemplate));
            RegisterType(typeof(Huxley.API.Entities.Lines.IPurchaseQuoteItemLineTemplate),
            typeof(Entities.PurchaseQuoteItemLineTemplate));
            RegisterType(typeof(Huxley.API.Entities.IPurchaseQuoteLineTemplate),
            typeof(Entities.PurchaseQuoteLineTemplate));
            RegisterType(typeof(Huxley.API.Entities.Lines.IPurchaseQuoteSubTotalLineTemplate),
            typeof(Entities.PurchaseQuoteSubTotalLineTemplate));
            RegisterType(typeof(Huxley.API.Entities.IPurchaseQuoteHeaderLineTemplate),
            typeof(Entities.PurchaseQuoteHeaderLineTemplate));
        }

        /// <summary>
        /// The empty template comes from the inherited parameterless GetNewItem.
        /// DocumentActionIntended is set before Save2Template runs, and that same template instance
        /// is returned.
        /// </summary>
        public ISAPIPurchaseQuoteTemplate GetNewItem(ISAPIPurchaseQuote purchaseQuote) {
            ISAPIPurchaseQuoteTemplate template = GetNewItem();
            template.DocumentActionIntended = purchaseQuote.DocumentActionIntended;
            Save2Template(purchaseQuote, template);
            return (template);
        }

        #region Code extracted from BusinessRules
        public void Save2Template(ISAPIPurchaseQuote purchaseQuote, ISAPIPurchaseQuoteTemplate template) {
            // Copies the members the quote exposes through ISAPIPurchaseQuote, then the credit
            // terms into the template's existing CreditTerms object. The old lines are then
            // removed, so a template saved again from a quote holds no leftover or duplicate
            // lines.
            BusinessLayer.Utilities.InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseQuote>(template, purchaseQuote);
            BusinessLayer.Utilities.InterfaceCopier.CopyReferenceAndValueType<ISAPITerm>(template.CreditTerms, purchaseQuote.CreditTerms);
            //we clear the line item in template and regenerate them from purchase quote
            while (template.Lines.Count > 0)
                template.Lines.RemoveAt(0);
            //PS-35923 - Added Tax amount to tax-inclusive amount, only to be done at the Template level, not at the Voucher level.
            bool taxInclusiveAmounts = false;
            // The flag stays false when the quote carries no IsTaxInclusiveOnScreen property, and
            // amounts are then taken as copied.
            if (purchaseQuote.Properties.ContainsKey(Huxley.API.Entities.EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                taxInclusiveAmounts = purchaseQuote.Properties[Huxley.API.Entities.EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool();
            }
            // Template lines are added in the quote's line order, one per quote line.
            foreach (ISAPIPurchaseQuoteLineBase line in purchaseQuote.Lines)
            {
                // The returned template line already holds the values copied from the quote line.
                ISAPIPurchaseQuoteLineTemplateBase lineTemplate = GetLineByType(line);
                // Tax handling applies only to lines implementing IPurchaseQuoteFinancialLine;
                // other lines are added as copied.
                if (line is VALNEVIK.Huxley.API.Entities.Lines.IPurchaseQuoteFinancialLine)
                {
                    VALNEVIK.Huxley.API.Entities.Lines.IPurchaseQuoteFinancialLine finLine = (VALNEVIK.Huxley.API.Entities.Lines.IPurchaseQuoteFinancialLine)line;
                    // Without a tax transaction, neither the tax code nor the tax amount
                    // adjustment is applied, though the item unit amount below may still be
                    // replaced.
                    if (finLine.TaxTransaction != null)
                    {
                        ((VALNEVIK.Huxley.API.Entities.Lines.IPurchaseQuoteFinancialLineTemplate)lineTemplate).TaxCodeId = finLine.TaxTransaction.TaxCodeId;
                        // Example: a copied Amount of 100 with an EffectiveTaxAmount of 15 becomes
                        // 115 in the template.
                        if (taxInclusiveAmounts)
                            ((VALNEVIK.Huxley.API.Entities.Lines.IPurchaseQuoteFinancialLineTemplate)lineTemplate).Amount.Value += finLine.TaxTransaction.EffectiveTaxAmount.Value;
                    }
                    // The check is on the template type. GetLineByType creates an item line
                    // template only for a PurchaseQuoteItemLine, which it copies through
                    // IPurchaseQuoteItemLine, so the cast of the quote line below rests on that.
                    if (taxInclusiveAmounts && lineTemplate is VALNEVIK.Huxley.API.Entities.Lines.IPurchaseQuoteItemLineTemplate)
                    {
                        VALNEVIK.Huxley.API.Entities.Lines.IPurchaseQuoteItemLine itemLine = (VALNEVIK.Huxley.API.Entities.Lines.IPurchaseQuoteItemLine)finLine;
                        // When there is no inclusive unit amount, the unit amount copied from the
                        // quote line is kept.
                        if (itemLine.UnitAmountInclusive != null)
                        {
                            ((VALNEVIK.Huxley.API.Entities.Lines.IPurchaseQuoteItemLineTemplate)lineTemplate).UnitAmount.Value = itemLine.UnitAmountInclusive.Value;
                        }
                    }
                }
                template.Lines.Add(lineTemplate);
            }
            //PS-35923 - Remember if we mapped to tax-inclusive amounts!
            template.TaxInclusiveAmounts = taxInclusiveAmounts;
        }

        /// <summary>
        /// Compares the exact runtime type rather than using inheritance, so a subclass of a listed
        /// entity matches no branch, and null is returned for any unlisted type. Because each test
        /// is an exact equality, the order of the branches does not change the result. Each branch
        /// copies only the members of that line kind's own interface.
        /// </summary>
        private ISAPIPurchaseQuoteLineTemplateBase GetLineByType(VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPIPurchaseQuoteLineBase line)
        {
            System.Type lType = line.GetType();
            ISAPIPurchaseQuoteLineTemplateBase lineBase = null;
            if (lType == typeof(Entities.PurchaseQuoteLine))
            {
                lineBase = GetNewLine();
                Utilities.InterfaceCopier.CopyReferenceAndValueType<Huxley.API.Entities.Lines.IPurchaseQuoteLine>(lineBase, line);
            }
            else if (lType == typeof(Entities.PurchaseQuoteSubTotalLine))
            {
                lineBase = GetNewSubTotalLine();
                Utilities.InterfaceCopier.CopyReferenceAndValueType<Huxley.API.Entities.Lines.IPurchaseQuoteSubTotalLine>(lineBase, line);
            }
            else if (lType == typeof(Entities.PurchaseQuoteItemLine))
            {
                lineBase = GetNewItemLine();
                Utilities.InterfaceCopier.CopyReferenceAndValueType<Huxley.API.Entities.Lines.IPurchaseQuoteItemLine>(lineBase, line);
            }
            else if (lType == typeof(Entities.PurchaseQuoteHeaderLine))
            {
                lineBase = GetNewHeaderLine();
                Utilities.InterfaceCopier.CopyReferenceAndValueType<Huxley.API.Entities.Lines.IPurchaseQuoteHeaderLine>(lineBase, line);
            }
            else if (lType == typeof(Entities.PurchaseQuoteFinancialLine))
            {
                lineBase = GetNewFinancialLine();
                Utilities.InterfaceCopier.CopyReferenceAndValueType<Huxley.API.Entities.Lines.IPurchaseQuoteFinancialLine>(lineBase, line);
            }
            else if (lType == typeof(Entities.PurchaseQuoteFreightLine))
            {
                lineBase = GetNewFreightLine();
                Utilities.InterfaceCopier.CopyReferenceAndValueType<Huxley.API.Entities.Lines.IPurchaseQuoteFreightLine>(lineBase, line);
            }
            else if (lType == typeof(Entities.PurchaseQuoteMiscellaneousLine))
            {
                lineBase = GetNewMiscellaneousLine();
                Utilities.InterfaceCopier.CopyReferenceAndValueType<Huxley.API.Entities.Lines.IPurchaseQuoteMiscellaneousLine>(lineBase, line);
            }
            else if (lType == typeof(Entities.PurchaseQuoteProfessionalLine))
            {
                lineBase = GetNewProfessionalLine();
                Utilities.InterfaceCopier.CopyReferenceAndValueType<Huxley.API.Entities.Lines.IPurchaseQuoteProfessionalLine>(lineBase, line);
            }
            return (lineBase);
        }

        /// <summary>
        /// Each of these returns a new template line of its kind, and GetLineByType calls one of
        /// them for each quote line.
        /// </summary>
        public ISAPIPurchaseQuoteLineTemplate GetNewLine() { return (new Entities.PurchaseQuoteLineTemplate()); }
        public ISAPIPurchaseQuoteFinancialLineTemplate GetNewFinancialLine() { return (new Entities.PurchaseQuoteFinancialLineTemplate()); }
        public ISAPIPurchaseQuoteFreightLineTemplate GetNewFreightLine() { return (new Entities.PurchaseQuoteFreightLineTemplate()); }
        public ISAPIPurchaseQuoteMiscellaneousLineTemplate GetNewMiscellaneousLine() { return (new Entities.PurchaseQuoteMiscellaneousLineTemplate()); }
        public ISAPIPurchaseQuoteProfessionalLineTemplate GetNewProfessionalLine() { return (new Entities.PurchaseQuoteProfessionalLineTemplate()); }
        public ISAPIPurchaseQuoteHeaderLineTemplate GetNewHeaderLine() { return (new Entities.PurchaseQuoteHeaderLineTemplate()); }
        public ISAPIPurchaseQuoteItemLineTemplate GetNewItemLine() { return (new Entities.PurchaseQuoteItemLineTemplate()); }
        public ISAPIPurchaseQuoteSubTotalLineTemplate GetNewSubTotalLine() { return (new Entities.PurchaseQuoteSubTotalLineTemplate()); }
        #endregion

    }
}
