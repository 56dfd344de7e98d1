/*
 * Builds sale event templates from existing sale events by copying the sale's own values, its
 * credit terms and each of its lines onto template entities. GetNewItem(saleEvent) obtains an
 * empty template from the base factory and hands it to Save2Template. Save2Template empties the
 * template's Lines, sets two properties, then refills Lines through GetLineByType, which picks a
 * template line class for each event line by its exact runtime class. When the sale is marked as
 * showing tax-inclusive amounts, line amounts are raised to their inclusive figures before each
 * line is added. A static constructor registers interface-to-class pairs with the base factory.
 */
using System;

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// Provides factory methods that are responsible for creating <see cref="ISaleEventTemplate"/>,
    /// and all of it's child entity instances, and a variety of collections in 
    /// which they reside.
    /// </summary>
    internal class SaleEventTemplateFactory :
        AggregateFactory<ISAPISaleEventTemplate, SaleEventTemplate>,
        ISaleEventTemplateFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SaleEventTemplateFactory"/> class.
        /// </summary>
        /// <param name="profile">The <see cref="IProductProfile"/> used to initialize this 
        /// factory.</param>
        public SaleEventTemplateFactory(IProductProfile profile)
            : base(profile)
        {

        }

        /// <summary>
        /// Runs once, before the type is first used, and pairs each template interface with its
        /// concrete class through the base RegisterType so the base factory can resolve them.
        /// </summary>
        static SaleEventTemplateFactory()
        {
            RegisterType(typeof(ISaleEventTemplate), typeof(SaleEventTemplate));
            RegisterType(typeof(ISaleEventFreightLineTemplate), typeof(SaleEventFreightLineTemplate));
            RegisterType(typeof(ISaleEventItemLineTemplate), typeof(SaleEventItemLineTemplate));
            RegisterType(typeof(ISaleEventLineTemplate), typeof(SaleEventLineTemplate));
            RegisterType(typeof(ISaleEventSubTotalLineTemplate), typeof(SaleEventSubTotalLineTemplate));
            RegisterType(typeof(ISaleEventHeaderLineTemplate), typeof(SaleEventHeaderLineTemplate));
            RegisterType(typeof(ISaleEventMiscellaneousLineTemplate), typeof(SaleEventMiscellaneousLineTemplate));
            RegisterType(typeof(ISaleEventProfessionalLineTemplate), typeof(SaleEventProfessionalLineTemplate));
        }

        /// <summary>
        /// Gets a new <see cref="ISaleEventTemplate"/>.
        /// </summary>
        /// <returns>A new <see cref="ISaleEventTemplate"/>.</returns>
        public ISAPISaleEventTemplate GetNewItem(ISAPISaleEvent saleEvent)
        {
            // The parameterless GetNewItem comes from the base AggregateFactory and yields an
            // empty template that Save2Template then fills.
            ISAPISaleEventTemplate templateLocal = GetNewItem();
            Save2Template(saleEvent, templateLocal);
            return templateLocal;
        }

        /// <summary>
        /// Saves a sale to a template.
        /// </summary>
        /// <param name="saleEvent">Sale to be saved to a template.</param>
        /// <param name="template">Empty sale template.</param>
        public void Save2Template(ISAPISaleEvent saleEvent, ISAPISaleEventTemplate template)
        {
            // The type argument limits the copy to the members declared on ISAPISaleEvent, so
            // members found only on the template are left as they were.
            InterfaceCopier.CopyReferenceAndValueType<ISAPISaleEvent>(template, saleEvent);

            // Credit terms are copied member by member into the template's existing CreditTerms
            // object, so template.CreditTerms must not be null here.
            InterfaceCopier.CopyReferenceAndValueType<ISAPITerm>(template.CreditTerms,
                saleEvent.CreditTerms);

            // clear the lines
            while (template.Lines.Count > 0)
            {
                // Removing from index 0 until Count reaches zero empties a reused template, so
                // saving the same sale twice does not leave the first save's lines in place.
                template.Lines.RemoveAt(0);
            }

            PropertyObject propertyObject;
            // When the sale holds a CanApplySurcharge entry, the same PropertyObject is stored on
            // the template; otherwise the template records false.
            if(saleEvent.Properties.TryGetValue(EventPropertyKeys.CanApplySurcharge, out propertyObject))
            {
                template.Properties[EventPropertyKeys.CanApplySurcharge] = propertyObject;
            }
            else
            {
                template.Properties[EventPropertyKeys.CanApplySurcharge] = new PropertyObject(false);
            }

            // A null CanApplyBPay becomes false through GetValueOrDefault, so the template always
            // has a definite value for this key.
            template.Properties[EventPropertyKeys.CanApplyBPay] = new PropertyObject(saleEvent.CanApplyBPay.GetValueOrDefault());



            // Stays false when the sale has no IsTaxInclusiveOnScreen entry, in which case every
            // copied amount is left exclusive of tax.
            bool isTaxInclusiveAmounts = false;
            if (saleEvent.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                isTaxInclusiveAmounts = saleEvent.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool();
            }
            // now the new ones
            foreach (ISAPISaleEventLineBase eventLine in saleEvent.Lines)
            {
                // Template lines are built in the sale's line order; GetLineByType returns null
                // for a line whose class matches none of its branches.
                ISAPISaleEventLineTemplateBase newTemplateLine = GetLineByType(eventLine);

                // For financial lines the effective tax is added to the copied Amount: an amount
                // of 100 with an effective tax of 10 becomes 110 on the template. This is done
                // only when amounts are tax-inclusive and the event line has a tax transaction.
                if (newTemplateLine is ISaleEventFinancialLineTemplate)
                {
                    // The cast assumes an event line that maps to a financial template line is
                    // itself an ISaleEventFinancialLine; GetLineByType pairs them by class, so
                    // they match.
                    ISaleEventFinancialLine eventFinLine = (ISaleEventFinancialLine)eventLine;
                    if (eventFinLine.TaxTransaction != null && isTaxInclusiveAmounts)
                    {
                        ((ISaleEventFinancialLineTemplate)newTemplateLine).Amount.Value += eventFinLine.TaxTransaction.EffectiveTaxAmount.Value;
                    }
                }
                // Item lines take UnitAmountInclusive as their unit amount when amounts are
                // tax-inclusive; if it has no value, the exclusive unit amount copied earlier is
                // kept.
                if (newTemplateLine is ISaleEventItemLineTemplate)
                {
                    ISaleEventItemLine eventItemLine = (ISaleEventItemLine)eventLine;
                    if (isTaxInclusiveAmounts)
                    {
                        if (eventItemLine.UnitAmountInclusive.HasValue)
                        {
                            ((ISaleEventItemLineTemplate)newTemplateLine).UnitAmount.Value = eventItemLine.UnitAmountInclusive.Value;
                        }
                    }
                }
                // Time billing lines get the same unit amount treatment as item lines.
                if (newTemplateLine is ISaleEventTimeBillingLineTemplate)
                {
                    ISaleEventTimeBillingLine eventTimeBillingLine = (ISaleEventTimeBillingLine)eventLine;
                    if (isTaxInclusiveAmounts)
                    {
                        if (eventTimeBillingLine.UnitAmountInclusive.HasValue)
                        {
                            ((ISaleEventTimeBillingLineTemplate)newTemplateLine).UnitAmount.Value = eventTimeBillingLine.UnitAmountInclusive.Value;
                        }
                    }
                }

                // Lines are appended, so the template's line order follows the sale's.
                template.Lines.Add(newTemplateLine);
            }
            // Set after all lines are converted, so the flag tells readers of the template whether
            // the amounts on its lines include tax.
            template.TaxInclusiveAmounts = isTaxInclusiveAmounts;
        }

        /// <summary>
        /// Matches on the event line's exact runtime class with ==, so a subclass of a listed class
        /// falls through every branch. Each branch copies the members of that line's event
        /// interface onto a new template line and, for financial lines, sets AccountId explicitly.
        /// The tax code is applied last for any taxable line.
        /// </summary>
        private ISAPISaleEventLineTemplateBase GetLineByType(ISAPISaleEventLineBase eventLine)
        {
            Type t = eventLine.GetType();
            ISAPISaleEventLineTemplateBase newTemplateLine = null;
            if (t == typeof(SaleEventLine))
            {
                newTemplateLine = GetNewLine();
                // After the interface copy, AccountId is assigned separately through the financial
                // template interface, and the same is done for each financial line kind below.
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventLine>(newTemplateLine, eventLine);
                ((ISaleEventFinancialLineTemplate)(ISaleEventLineTemplate)newTemplateLine).AccountId = ((ISaleEventLine)eventLine).AccountId;
            }
            else if (t == typeof(SaleEventItemLine))
            {
                newTemplateLine = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventItemLine>(newTemplateLine, eventLine);
                ((ISaleEventFinancialLineTemplate)(ISaleEventItemLineTemplate)newTemplateLine).AccountId = ((ISaleEventItemLine)eventLine).AccountId;
            }
            else if (t == typeof(SaleEventFreightLine))
            {
                newTemplateLine = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventFreightLine>(newTemplateLine, eventLine);
                ((ISaleEventFinancialLineTemplate)(ISaleEventFreightLineTemplate)newTemplateLine).AccountId = ((ISaleEventFreightLine)eventLine).AccountId;
            }
            else if (t == typeof(SaleEventHeaderLine))
            {
                // Header lines get only the interface copy, with no AccountId or amount handling.
                newTemplateLine = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventHeaderLine>(newTemplateLine, eventLine);
            }
            else if (t == typeof(SaleEventSubTotalLine))
            {
                // Subtotal lines, like header lines, get no AccountId.
                newTemplateLine = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventSubTotalLine>(newTemplateLine, eventLine);
            }
            else if (t == typeof(SaleEventTimeBillingLine))
            {
                newTemplateLine = GetNewTimeBillingLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventTimeBillingLine>(newTemplateLine, eventLine);
                ((ISaleEventFinancialLineTemplate)(ISaleEventTimeBillingLineTemplate)newTemplateLine).AccountId = ((ISaleEventTimeBillingLine)eventLine).AccountId;
            }
            else if (t == typeof(SaleEventMiscellaneousLine))
            {
                newTemplateLine = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventMiscellaneousLine>(newTemplateLine, eventLine);
                ((ISaleEventFinancialLineTemplate)(ISaleEventMiscellaneousLineTemplate)newTemplateLine).AccountId = ((ISaleEventMiscellaneousLine)eventLine).AccountId;
            }
            else if (t == typeof(SaleEventProfessionalLine))
            {
                newTemplateLine = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventProfessionalLine>(newTemplateLine, eventLine);
                ((ISaleEventFinancialLineTemplate)(ISaleEventProfessionalLineTemplate)newTemplateLine).AccountId = ((ISaleEventProfessionalLine)eventLine).AccountId;
            }

            // Only the tax code id is carried over from the tax transaction; the tax amount itself
            // is applied later in Save2Template, and only for tax-inclusive amounts.
            if (eventLine is ITaxableLine && ((ITaxableLine)eventLine).TaxTransaction != null)
            {
                ((ISaleEventFinancialLineTemplate)newTemplateLine).TaxCodeId = ((ITaxableLine)eventLine).TaxTransaction.TaxCodeId;
            }

            return newTemplateLine;
        }

        /// <summary>
        /// Gets a new <see cref="ISaleEventLineTemplate"/>.
        /// </summary>
        /// <returns>A new <see cref="ISaleEventLineTemplate"/>.</returns>
        public ISAPISaleEventLineTemplate GetNewLine()
        {
            // Each GetNew method builds its template line directly with new and returns a fresh
            // instance on every call; Save2Template reaches them through GetLineByType.
            return new SaleEventLineTemplate();
        }

        /// <summary>
        /// Gets a new <see cref="ISaleEventTimeBillingLineTemplate"/>.
        /// </summary>
        /// <returns>A new <see cref="ISaleEventTimeBillingLineTemplate"/>.</returns>
        public ISAPISaleEventTimeBillingLineTemplate GetNewTimeBillingLine()
        {
            // Used by GetLineByType for SaleEventTimeBillingLine events.
            return new SaleEventTimeBillingLineTemplate();
        }

        /// <summary>
        /// Gets a new <see cref="ISaleEventSubTotalLineTemplate"/>.
        /// </summary>
        /// <returns>A new <see cref="ISaleEventSubTotalLineTemplate"/>.</returns>
        public ISAPISaleEventSubTotalLineTemplate GetNewSubTotalLine()
        {
            // Used by GetLineByType for SaleEventSubTotalLine events.
            return new SaleEventSubTotalLineTemplate();
        }

        /// <summary>
        /// Gets a new <see cref="ISaleEventItemLineTemplate"/>.
        /// </summary>
        /// <returns>A new <see cref="ISaleEventItemLineTemplate"/>.</returns>
        public ISAPISaleEventItemLineTemplate GetNewItemLine()
        {
            // Used by GetLineByType for SaleEventItemLine events.
            return new SaleEventItemLineTemplate();
        }

        /// <summary>
        /// Gets a new <see cref="ISaleEventHeaderLineTemplate"/>.
        /// </summary>
        /// <returns>A new <see cref="ISaleEventHeaderLineTemplate"/>.</returns>
        public ISAPISaleEventHeaderLineTemplate GetNewHeaderLine()
        {
            // Used by GetLineByType for SaleEventHeaderLine events.
            return new SaleEventHeaderLineTemplate();
        }

        /// <summary>
        /// Gets a new <see cref="ISaleEventFreightLineTemplate"/>.
        /// </summary>
        /// <returns>A new <see cref="ISaleEventFreightLineTemplate"/>.</returns>
        public ISAPISaleEventFreightLineTemplate GetNewFreightLine()
        {
            // Used by GetLineByType for SaleEventFreightLine events.
            return new SaleEventFreightLineTemplate();
        }

        /// <summary>
        /// Gets a new <see cref="ISaleEventMiscellaneousLineTemplate"/>.
        /// </summary>
        /// <returns>A new <see cref="ISaleEventMiscellaneousLineTemplate"/>.</returns>
        public ISAPISaleEventMiscellaneousLineTemplate GetNewMiscellaneousLine()
        {
            // Used by GetLineByType for SaleEventMiscellaneousLine events.
            return new SaleEventMiscellaneousLineTemplate();
        }

        /// <summary>
        /// Gets a new <see cref="ISaleEventProfessionalLineTemplate"/>.
        /// </summary>
        /// <returns>A new <see cref="ISaleEventProfessionalLineTemplate"/>.</returns>
        public ISAPISaleEventProfessionalLineTemplate GetNewProfessionalLine()
        {
            // Used by GetLineByType for SaleEventProfessionalLine events.
            return new SaleEventProfessionalLineTemplate();
        }
    }
}
