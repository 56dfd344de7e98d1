/*
 * Builds sale quote templates from sale quotes by copying the quote's header fields and credit
 * terms onto a template, then turning each quote line into a matching template line.
 * GetNewItem(quote) creates an empty template through the inherited parameterless GetNewItem and
 * fills it with Save2Template, which can also refill an existing template. GetLineByType chooses
 * the template line class from the source line's exact runtime type, and the GetNew* methods
 * supply the fresh line instances. When the quote is flagged as tax-inclusive on screen, line
 * amounts are carried over with tax included.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class SaleQuoteTemplateFactory : AggregateFactory<ISAPISaleQuoteTemplate, SaleQuoteTemplate>,
        ISaleQuoteTemplateFactory
    {
        public SaleQuoteTemplateFactory(IProductProfile profile)
            : base(profile)
        { }

        /// <summary>
        /// Runs once for the type before first use, pairing each template interface with the
        /// concrete class passed to the inherited RegisterType.
        /// </summary>
        static SaleQuoteTemplateFactory()
        {
            RegisterType(typeof(ISaleQuoteTemplate), typeof(SaleQuoteTemplate));
            RegisterType(typeof(ISaleQuoteFreightLineTemplate), typeof(SaleQuoteFreightLineTemplate));
            RegisterType(typeof(ISaleQuoteItemLineTemplate), typeof(SaleQuoteItemLineTemplate));
            RegisterType(typeof(ISaleQuoteLineTemplate), typeof(SaleQuoteLineTemplate));
            RegisterType(typeof(ISaleQuoteSubTotalLineTemplate), typeof(SaleQuoteSubTotalLineTemplate));
            RegisterType(typeof(ISaleQuoteHeaderLineTemplate), typeof(SaleQuoteHeaderLineTemplate));
            RegisterType(typeof(ISaleQuoteMiscellaneousLineTemplate), typeof(SaleQuoteMiscellaneousLineTemplate));
            RegisterType(typeof(ISaleQuoteProfessionalLineTemplate), typeof(SaleQuoteProfessionalLineTemplate));
        }

        public ISAPISaleQuoteTemplate GetNewItem(ISAPISaleQuote actualEvent)
        {
            // The new template is filled from the quote before it is returned.
            var newTemplate = GetNewItem();

            Save2Template(actualEvent, newTemplate);

            return newTemplate;
        }

        public void Save2Template(ISAPISaleQuote saleQuote, ISAPISaleQuoteTemplate template)
        {
            // Header fields are copied as the ISAPISaleQuote members. The credit terms are copied
            // into the template's own CreditTerms object, not assigned as a reference.
            InterfaceCopier.CopyReferenceAndValueType<ISAPISaleQuote>(template, saleQuote);
            InterfaceCopier.CopyReferenceAndValueType<ISAPITerm>(template.CreditTerms, saleQuote.CreditTerms);

            // Empties any lines already on the template, so a reused template ends up holding only
            // this quote's lines. Removal is from the front until Count reaches zero.
            while (template.Lines.Count > 0)
            {
                template.Lines.RemoveAt(0);
            }

            // The flag defaults to false when the quote has no IsTaxInclusiveOnScreen property;
            // when the property is present, its value is converted with ToBool.
            var isTaxInclusive = false;
            if (saleQuote.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                isTaxInclusive = saleQuote.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool();
            }

            // Template lines are added in the quote's line order, one for each source line.
            foreach (var oldLine in saleQuote.Lines)
            {
                var newLine = GetLineByType(oldLine);

                // For a financial line with a tax transaction, the tax code id is kept. In
                // tax-inclusive mode the effective tax is also added to the amount, so an amount
                // of 100 with 10 tax becomes 110.
                if (oldLine is ISaleQuoteFinancialLine)
                {
                    var actualOldLine = (ISaleQuoteFinancialLine)oldLine;
                    if (actualOldLine.TaxTransaction != null)
                    {
                        ((ISaleQuoteFinancialLineTemplate)newLine).TaxCodeId = actualOldLine.TaxTransaction.TaxCodeId;
                        if (isTaxInclusive)
                            ((ISaleQuoteFinancialLineTemplate)newLine).Amount.Value += actualOldLine.TaxTransaction.EffectiveTaxAmount.Value;
                    }
                }

                // The cast to ISaleQuoteItemLine holds because GetLineByType only produces an item
                // line template from a SaleQuoteItemLine. When the source has an inclusive unit
                // amount, it overwrites the copied unit amount; otherwise the copied value stays.
                if (isTaxInclusive && newLine is ISaleQuoteItemLineTemplate)
                {
                    var actualOldLine = (ISaleQuoteItemLine)oldLine;
                    if (actualOldLine.UnitAmountInclusive.HasValue)
                    {
                        ((ISaleQuoteItemLineTemplate)newLine).UnitAmount.Value = actualOldLine.UnitAmountInclusive.Value;
                    }
                }
                // Same rule for time billing lines, which GetLineByType only creates from a
                // SaleQuoteTimeBillingLine.
                if (isTaxInclusive && newLine is ISaleQuoteTimeBillingLineTemplate)
                {
                    var actualOldLine = (ISaleQuoteTimeBillingLine)oldLine;
                    if (actualOldLine.UnitAmountInclusive.HasValue)
                    {
                        ((ISaleQuoteTimeBillingLineTemplate)newLine).UnitAmount.Value = actualOldLine.UnitAmountInclusive.Value;
                    }
                }

                template.Lines.Add((ISaleQuoteLineTemplateBase)newLine);
            }
            // Set last, so the template records the same tax-inclusive mode its line amounts were
            // built with.
            template.TaxInclusiveAmounts = isTaxInclusive;
        }

        /// <summary>
        /// Compares the exact runtime type, so a subclass of a listed line class matches no branch,
        /// and with no match the result stays null. Each branch creates the template line and
        /// copies the members exposed by that template interface.
        /// </summary>
        private ISAPISaleQuoteLineTemplateBase GetLineByType(ISaleQuoteLineBase line)
        {
            var type = line.GetType();
            ISAPISaleQuoteLineTemplateBase result = null;
            if (type == typeof(SaleQuoteLine))
            {
                result = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteLineTemplate>(result, line);
            }
            if (type == typeof(SaleQuoteTimeBillingLine))
            {
                result = GetNewTimeBillingLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteTimeBillingLineTemplate>(result, line);
            }
            else if (type == typeof(SaleQuoteItemLine))
            {
                result = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteItemLineTemplate>(result, line);
            }
            else if (type == typeof(SaleQuoteFreightLine))
            {
                result = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteFreightLineTemplate>(result, line);
            }
            else if (type == typeof(SaleQuoteMiscellaneousLine))
            {
                result = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteMiscellaneousLineTemplate>(result, line);
            }
            else if (type == typeof(SaleQuoteProfessionalLine))
            {
                result = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteProfessionalLineTemplate>(result, line);
            }
            else if (type == typeof(SaleQuoteHeaderLine))
            {
                result = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteHeaderLineTemplate>(result, line);
            }
            else if (type == typeof(SaleQuoteSubTotalLine))
            {
                result = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteSubTotalLineTemplate>(result, line);
            }
            else if (type == typeof(SaleQuoteFinancialLine))
            {
                result = GetNewFinancialLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteFinancialLineTemplate>(result, line);
            }
            // Every taxable source line with a tax transaction has its tax code id copied here,
            // and the result is treated as a financial line template.
            if (line is ITaxableLine)
            {
                if (((ITaxableLine)line).TaxTransaction != null)
                    ((ISaleQuoteFinancialLineTemplate)result).TaxCodeId = ((ITaxableLine)line).TaxTransaction.TaxCodeId;
            }
            return result;
        }

        /// <summary>
        /// Each GetNew* method returns a new, empty instance of its template line class.
        /// </summary>
        public ISAPISaleQuoteLineTemplate GetNewLine()
        {
            return new SaleQuoteLineTemplate();
        }

        public ISAPISaleQuoteTimeBillingLineTemplate GetNewTimeBillingLine()
        {
            return new SaleQuoteTimeBillingLineTemplate();
        }

        public ISAPISaleQuoteSubTotalLineTemplate GetNewSubTotalLine()
        {
            return new SaleQuoteSubTotalLineTemplate();
        }

        public ISAPISaleQuoteItemLineTemplate GetNewItemLine()
        {
            return new SaleQuoteItemLineTemplate();
        }

        public ISAPISaleQuoteHeaderLineTemplate GetNewHeaderLine()
        {
            return new SaleQuoteHeaderLineTemplate();
        }

        public ISAPISaleQuoteFreightLineTemplate GetNewFreightLine()
        {
            return new SaleQuoteFreightLineTemplate();
        }

        public ISAPISaleQuoteFinancialLineTemplate GetNewFinancialLine()
        {
            return new SaleQuoteFinancialLineTemplate();
        }

        public ISAPISaleQuoteMiscellaneousLineTemplate GetNewMiscellaneousLine()
        {
            return new SaleQuoteMiscellaneousLineTemplate();
        }

        public ISAPISaleQuoteProfessionalLineTemplate GetNewProfessionalLine()
        {
            return new SaleQuoteProfessionalLineTemplate();
        }


    }
}
