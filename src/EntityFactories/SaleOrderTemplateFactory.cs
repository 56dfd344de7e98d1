/*
 * Converts sale orders into reusable sale order templates. Save2Template copies the order's header
 * and credit terms onto the template and clears any lines it already holds. It then rebuilds each
 * line through GetLineByType, which picks a template line class from the order line's exact
 * runtime type. When the order's IsTaxInclusiveOnScreen property is true, the stored amounts are
 * switched to their tax-inclusive values and the template is flagged with TaxInclusiveAmounts.
 * SaleQuoteFactory reads that flag when it builds a quote from a template.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// The product profile goes to the base aggregate factory, and the static constructor below
    /// adds the interface-to-class registrations.
    /// </summary>
    internal class SaleOrderTemplateFactory : AggregateFactory<ISAPISaleOrderTemplate, SaleOrderTemplate>, ISaleOrderTemplateFactory
    {
        public SaleOrderTemplateFactory(VALNEVIK.Huxley.API.Configuration.IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Returns an empty template with no header values or lines; the overload below fills one.
        /// </summary>
        public override ISAPISaleOrderTemplate GetNewItem()
        {
            return new SaleOrderTemplate();
        }

        /// <summary>
        /// Builds a new template and fills it from the given sale order through Save2Template, so
        /// both paths produce the same result.
        /// </summary>
        public ISAPISaleOrderTemplate GetNewItem(ISAPISaleOrder actualEvent)
        {
            var item = GetNewItem();
            Save2Template(actualEvent, item);
            return item;
        }

        /// <summary>
        /// Runs once, before the first use of this type. It pairs each template interface with the
        /// concrete class that implements it through the base RegisterType.
        /// </summary>
        static SaleOrderTemplateFactory()
        {
            RegisterType(typeof(ISaleOrderTemplate), typeof(SaleOrderTemplate));
            RegisterType(typeof(ISaleOrderFreightLineTemplate), typeof(SaleOrderFreightLineTemplate));
            RegisterType(typeof(ISaleOrderItemLineTemplate), typeof(SaleOrderItemLineTemplate));
            RegisterType(typeof(ISaleOrderLineTemplate), typeof(SaleOrderLineTemplate));
            RegisterType(typeof(ISaleOrderSubTotalLineTemplate), typeof(SaleOrderSubTotalLineTemplate));
            RegisterType(typeof(ISaleOrderHeaderLineTemplate), typeof(SaleOrderHeaderLineTemplate));
            RegisterType(typeof(ISaleOrderMiscellaneousLineTemplate), typeof(SaleOrderMiscellaneousLineTemplate));
            RegisterType(typeof(ISaleOrderProfessionalLineTemplate), typeof(SaleOrderProfessionalLineTemplate));
        }

        /// <summary>
        /// Overwrites the template with the sale order's state. The header is copied first, then
        /// the lines are rebuilt one by one in the order's line order, and TaxInclusiveAmounts is
        /// set last. The method can be called on an existing template, because the old lines are
        /// removed before the new ones are added.
        /// </summary>
        public void Save2Template(ISAPISaleOrder saleOrder, ISAPISaleOrderTemplate template)
        {
            InterfaceCopier.CopyReferenceAndValueType(template, saleOrder);
            // Credit terms are copied as a separate step, from the order's CreditTerms object into
            // the template's own CreditTerms object.
            InterfaceCopier.CopyReferenceAndValueType(template.CreditTerms, saleOrder.CreditTerms);

            // Removing index 0 until the count reaches zero empties the list. Without this step,
            // saving into an existing template would leave its old lines beside the new ones.
            while (template.Lines.Count > 0)
            {
                template.Lines.RemoveAt(0);
            }

            // Stays false when the order has no IsTaxInclusiveOnScreen property, so amounts are
            // then stored exactly as GetLineByType copied them.
            bool isInclusive = false;

            if (saleOrder.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                isInclusive = saleOrder.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool();
            }

            foreach (ISAPISaleOrderLineBase saleOrderLine in saleOrder.Lines)
            {
                // Returns a new template line of the matching kind, with the shared fields already
                // copied.
                ISAPISaleOrderLineTemplateBase templateLine = GetLineByType(saleOrderLine);

                if (saleOrderLine is ISaleOrderFinancialLine)
                {
                    var line = (ISaleOrderFinancialLine)saleOrderLine;

                    // Lines without a tax transaction keep whatever TaxCodeId the copy gave them
                    // and get no tax added.
                    if (line.TaxTransaction != null)
                    {
                        ((ISaleOrderFinancialLineTemplate)templateLine).TaxCodeId = line.TaxTransaction.TaxCodeId;

                        // Inclusive amounts fold the line's effective tax into the stored amount.
                        // For example, an Amount of 100 with an EffectiveTaxAmount of 10 is stored
                        // as 110.
                        if (isInclusive)
                        {
                            ((ISaleOrderFinancialLineTemplate)templateLine).Amount.Value += line.TaxTransaction.EffectiveTaxAmount.Value;
                        }
                    }
                }

                // For item lines shown tax-inclusive, the inclusive unit price replaces the copied
                // UnitAmount. A null UnitAmountInclusive leaves the copied value in place.
                if (isInclusive && templateLine is ISaleOrderItemLineTemplate)
                {
                    ISaleOrderItemLine line = (ISaleOrderItemLine)saleOrderLine;

                    if (line.UnitAmountInclusive != null)
                    {
                        ((ISaleOrderItemLineTemplate)templateLine).UnitAmount.Value = line.UnitAmountInclusive.Value;
                    }
                }

                // Time billing lines follow the same rule as item lines: the inclusive unit price
                // replaces the copied UnitAmount when one is present.
                if (isInclusive && templateLine is ISaleOrderTimeBillingLineTemplate)
                {
                    ISaleOrderTimeBillingLine line = (ISaleOrderTimeBillingLine)saleOrderLine;

                    if (line.UnitAmountInclusive != null)
                    {
                        ((ISaleOrderTimeBillingLineTemplate)templateLine).UnitAmount.Value = line.UnitAmountInclusive.Value;
                    }
                }

                template.Lines.Add(templateLine);
            }

            // Records whether the amounts stored above are tax-inclusive, so a reader knows how to
            // read UnitAmount and Amount.
            template.TaxInclusiveAmounts = isInclusive;
        }

        /// <summary>
        /// Compares the exact runtime type, so an instance of a subclass of one of these line
        /// classes matches no branch. It returns null for any other type. Each branch copies only
        /// the members of the chosen template interface.
        /// </summary>
        private ISAPISaleOrderLineTemplateBase GetLineByType(ISAPISaleOrderLineBase line)
        {
            Type type = line.GetType();
            ISAPISaleOrderLineTemplateBase templateLine = null;

            if (type == typeof(SaleOrderLine))
            {
                templateLine = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleOrderLineTemplate>(templateLine, line);
            }
            else if (type == typeof(SaleOrderTimeBillingLine))
            {
                templateLine = GetNewTimeBillingLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleOrderTimeBillingLineTemplate>(templateLine, line);
            }
            else if (type == typeof(SaleOrderSubTotalLine))
            {
                templateLine = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleOrderSubTotalLineTemplate>(templateLine, line);
            }
            else if (type == typeof(SaleOrderItemLine))
            {
                templateLine = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleOrderItemLineTemplate>(templateLine, line);
            }
            else if (type == typeof(SaleOrderHeaderLine))
            {
                templateLine = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleOrderHeaderLineTemplate>(templateLine, line);
            }
            else if (type == typeof(SaleOrderFinancialLine))
            {
                templateLine = GetNewFinancialLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleOrderFinancialLineTemplate>(templateLine, line);
            }
            else if (type == typeof(SaleOrderFreightLine))
            {
                templateLine = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleOrderFreightLineTemplate>(templateLine, line);
            }
            else if(type == typeof(SaleOrderMiscellaneousLine))
            {
                templateLine = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleOrderMiscellaneousLineTemplate>(templateLine, line);
            }
            else if (type == typeof(SaleOrderProfessionalLine))
            {
                templateLine = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleOrderProfessionalLineTemplate>(templateLine, line);
            }

            // Any taxable line also takes its tax transaction's TaxCodeId, read through the
            // financial template interface.
            if (line is VALNEVIK.Huxley.BusinessLayer.API.ITaxableLine)
            {
                var taxableLine = (VALNEVIK.Huxley.BusinessLayer.API.ITaxableLine)line;

                if (taxableLine.TaxTransaction != null)
                {
                    var financialLine = (ISaleOrderFinancialLineTemplate)templateLine;
                    financialLine.TaxCodeId = taxableLine.TaxTransaction.TaxCodeId;
                }
            }

            return templateLine;
        }

        /// <summary>
        /// Each of these creators returns a new, empty template line of one kind; GetLineByType
        /// uses them before copying.
        /// </summary>
        public ISAPISaleOrderLineTemplate GetNewLine()
        {
            return new SaleOrderLineTemplate();
        }

        public ISAPISaleOrderTimeBillingLineTemplate GetNewTimeBillingLine()
        {
            return new SaleOrderTimeBillingLineTemplate();
        }

        public ISAPISaleOrderSubTotalLineTemplate GetNewSubTotalLine()
        {
            return new SaleOrderSubTotalLineTemplate();
        }

        public ISAPISaleOrderItemLineTemplate GetNewItemLine()
        {
            return new SaleOrderItemLineTemplate();
        }

        public ISAPISaleOrderHeaderLineTemplate GetNewHeaderLine()
        {
            return new SaleOrderHeaderLineTemplate();
        }

        public ISAPISaleOrderFinancialLineTemplate GetNewFinancialLine()
        {
            return new SaleOrderFinancialLineTemplate();
        }

        public ISAPISaleOrderFreightLineTemplate GetNewFreightLine()
        {
            return new SaleOrderFreightLineTemplate();
        }

        public ISAPISaleOrderMiscellaneousLineTemplate GetNewMiscellaneousLine()
        {
            return new SaleOrderMiscellaneousLineTemplate();
        }

        public ISAPISaleOrderProfessionalLineTemplate GetNewProfessionalLine()
        {
            return new SaleOrderProfessionalLineTemplate();
        }
    }
}
