/*
 * Turns a purchase event into a reusable template. Save2Template copies the event's header values
 * and credit terms onto a template, then rebuilds the template's lines with one template line per
 * event line. GetNewItem builds a fresh template and passes it to Save2Template; Save2Template can
 * also overwrite an existing template. GetLineByType picks the template line kind by the event
 * line's exact runtime type and creates it with the matching GetNew*Line method. The static
 * constructor hands each template interface and its concrete class to RegisterType.
 */
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using System;
using MHV=VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PurchaseEventTemplateFactory :
        AggregateFactory<ISAPIPurchaseEventTemplate, PurchaseEventTemplate>, IPurchaseEventTemplateFactory
    {
        #region Constructors and Destrutors

        /// <summary>
        /// The product profile is only passed on to the AggregateFactory base.
        /// </summary>
        public PurchaseEventTemplateFactory(IProductProfile profile) : base(profile) { }

        /// <summary>
        /// Runs once per AppDomain before the factory is first used, so all eight
        /// interface-to-class pairs are registered before any instance exists.
        /// </summary>
        static PurchaseEventTemplateFactory()
        {
            RegisterType(typeof (IPurchaseEventTemplate), typeof (PurchaseEventTemplate));
            RegisterType(typeof (IPurchaseEventFreightLineTemplate), typeof (PurchaseEventFreightLineTemplate));
            RegisterType(typeof (IPurchaseEventItemLineTemplate), typeof (PurchaseEventItemLineTemplate));
            RegisterType(typeof (IPurchaseEventLineTemplate), typeof (PurchaseEventLineTemplate));
            RegisterType(typeof (IPurchaseEventSubTotalLineTemplate), typeof (PurchaseEventSubTotalLineTemplate));
            RegisterType(typeof (IPurchaseEventHeaderLineTemplate), typeof (PurchaseEventHeaderLineTemplate));
            RegisterType(typeof(IPurchaseEventMiscellaneousLineTemplate), typeof(PurchaseEventMiscellaneousLineTemplate));
            RegisterType(typeof(IPurchaseEventProfessionalLineTemplate), typeof(PurchaseEventProfessionalLineTemplate));
        }

        #endregion

        #region IPurchaseEventTemplateFactory Members

        /// <summary>
        /// DocumentActionIntended is set here only for new templates; Save2Template then fills in
        /// everything else and also serves existing templates.
        /// </summary>
        public ISAPIPurchaseEventTemplate GetNewItem(ISAPIPurchaseEvent purchaseEvent)
        {
            var newTemplate = GetNewItem();
            newTemplate.DocumentActionIntended = purchaseEvent.DocumentActionIntended;
            Save2Template(purchaseEvent, newTemplate);
            return newTemplate;
        }

        public void Save2Template(ISAPIPurchaseEvent purchaseEvent, ISAPIPurchaseEventTemplate template)
        {
            // The template is the first argument because it is the object being written; credit
            // terms are a separate object and get their own copy on the next line.
            InterfaceCopier.CopyReferenceAndValueType(template, purchaseEvent);
            InterfaceCopier.CopyReferenceAndValueType(template.CreditTerms, purchaseEvent.CreditTerms);
            // Emptying the lines first means saving over an existing template replaces its lines
            // rather than appending to them.
            while (template.Lines.Count > 0)
            {
                template.Lines.RemoveAt(0);
            }
            // The flag defaults to false when the event has no IsTaxInclusiveOnScreen property;
            // its final value is stored on the template as TaxInclusiveAmounts after the loop.
            var IsTaxInc = false;

            if (purchaseEvent.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                IsTaxInc = purchaseEvent.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool();
            }

            // The event's lines are reached through the IVoucher view, and lines are added in the
            // same order as on the event.
            foreach (MHV.ISAPIPurchaseEventLineBase eventLine in ((IVoucher<IPurchaseEventLineBase>)purchaseEvent).Lines)
            {
                // GetLineByType has already copied the line's values, so this block only adjusts
                // financial lines for tax.
                var templateLine = GetLineByType(eventLine);
                if (templateLine is IPurchaseEventFinancialLineTemplate)
                {
                    var financialLine = (IPurchaseEventFinancialLine)eventLine;
                    if (financialLine.TaxTransaction != null)
                    {
                        ((IPurchaseEventFinancialLineTemplate)templateLine).TaxCodeId = financialLine.TaxTransaction.TaxCodeId;

                        // if tax-inclusive is specified, the line amount must be increased by the tax amount
                        if (IsTaxInc)
                        {
                            ((IPurchaseEventFinancialLineTemplate)templateLine).Amount.Value +=
                                financialLine.TaxTransaction.EffectiveTaxAmount.Value;
                        }
                    }
                    // For item lines shown tax-inclusive, the copied unit amount is replaced by
                    // the inclusive unit amount. If UnitAmountInclusive is null, the copied value
                    // is kept.
                    if (IsTaxInc && templateLine is IPurchaseEventItemLineTemplate)
                    {
                        var itemLine = (IPurchaseEventItemLine)financialLine;
                        if (itemLine.UnitAmountInclusive != null)
                        {
                            ((IPurchaseEventItemLineTemplate)templateLine).UnitAmount.Value =
                                itemLine.UnitAmountInclusive.Value;
                        }
                    }
                }
                ((IPurchaseEventTemplate)template).Lines.Add((IPurchaseEventLineTemplateBase)templateLine);
            }
            ((IBusinessEventTemplate)template).TaxInclusiveAmounts = IsTaxInc;
        }

        /// <summary>
        /// Compares exact runtime types, so a subclass of a listed line type matches no branch, and
        /// returnLine stays null. Account-bearing line kinds have AccountId set explicitly after
        /// the general copy. Header and subtotal lines get only the general copy.
        /// </summary>
        ISAPIPurchaseEventLineTemplateBase GetLineByType(MHV.ISAPIPurchaseEventLineBase eventLine)
        {
            Type eventLineType = eventLine.GetType();
            ISAPIPurchaseEventLineTemplateBase returnLine = null;
            if (eventLineType == typeof (PurchaseEventLine))
            {
                returnLine = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType(returnLine, eventLine);
                ((IPurchaseEventLineTemplate)returnLine).AccountId = ((IPurchaseEventLine)eventLine).AccountId;
            }
            else if (eventLineType == typeof (PurchaseEventItemLine))
            {
                returnLine = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType(returnLine, eventLine);
                ((IPurchaseEventItemLineTemplate)returnLine).AccountId = ((IPurchaseEventItemLine)eventLine).AccountId;
            }
            else if (eventLineType == typeof (PurchaseEventFreightLine))
            {
                returnLine = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType(returnLine, eventLine);
                ((IPurchaseEventFreightLineTemplate)returnLine).AccountId = ((IPurchaseEventFreightLine)eventLine).AccountId;
            }
            else if (eventLineType == typeof(PurchaseEventMiscellaneousLine))
            {
                returnLine = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType(returnLine, eventLine);
                ((IPurchaseEventMiscellaneousLineTemplate)returnLine).AccountId = ((IPurchaseEventMiscellaneousLine)eventLine).AccountId;
            }
            else if (eventLineType == typeof(PurchaseEventProfessionalLine))
            {
                returnLine = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType(returnLine, eventLine);
                ((IPurchaseEventProfessionalLineTemplate)returnLine).AccountId = ((IPurchaseEventProfessionalLine)eventLine).AccountId;
            }
            else if (eventLineType == typeof (PurchaseEventHeaderLine))
            {
                returnLine = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType(returnLine, eventLine);
            }
            else if (eventLineType == typeof (PurchaseEventSubTotalLine))
            {
                returnLine = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType(returnLine, eventLine);
            }

            // Any taxable event line with a tax transaction passes its tax code to the template
            // line. This cast assumes such lines map to a financial line template.
            if (eventLine is ITaxableLine && ((ITaxableLine) eventLine).TaxTransaction != null)
                ((IPurchaseEventFinancialLineTemplate) returnLine).TaxCodeId = ((ITaxableLine) eventLine).TaxTransaction.TaxCodeId;

            return returnLine;
        }

        /// <summary>
        /// Each GetNew*Line call returns a new, unpopulated instance that the caller fills.
        /// </summary>
        public ISAPIPurchaseEventLineTemplate GetNewLine()
        {
            return new PurchaseEventLineTemplate();
        }

        public ISAPIPurchaseEventItemLineTemplate GetNewItemLine()
        {
            return new PurchaseEventItemLineTemplate();
        }

        public ISAPIPurchaseEventFreightLineTemplate GetNewFreightLine()
        {
            return new PurchaseEventFreightLineTemplate();
        }

        public ISAPIPurchaseEventHeaderLineTemplate GetNewHeaderLine()
        {
            return new PurchaseEventHeaderLineTemplate();
        }

        public ISAPIPurchaseEventSubTotalLineTemplate GetNewSubTotalLine()
        {
            return new PurchaseEventSubTotalLineTemplate();
        }

        public ISAPIPurchaseEventMiscellaneousLineTemplate GetNewMiscellaneousLine()
        {
            return new PurchaseEventMiscellaneousLineTemplate();
        }

        public ISAPIPurchaseEventProfessionalLineTemplate GetNewProfessionalLine()
        {
            return new PurchaseEventProfessionalLineTemplate();
        }
        #endregion
    }
}
