/*
 * Builds and refreshes cash payment event templates from cash payment events. GetNewItem makes a
 * fresh template and Save2Template overwrites an existing one. Both copy the event's members,
 * carry over one named event property through CopyEventPropertiesToTemplate, and rebuild the
 * template's lines one at a time through GetLineByType. When the event's IsTaxInclusiveOnScreen
 * property is true, each line with a tax transaction has its effective tax added to its amount,
 * and the template records the flag in TaxInclusiveAmounts.
 */
namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Services.API.Templates;

    /// <summary>
    /// Factory for cash payment event templates.
    /// </summary>
    internal class CashPaymentEventTemplateFactory : AggregateFactory<ISAPICashPaymentEventTemplate, CashPaymentEventTemplate>, ICashPaymentEventTemplateFactory
	{
        /// <summary>
        /// Event property key that CopyEventPropertiesToTemplate transfers; it is the only property
        /// that method copies.
        /// </summary>
        private const string GROUP_WITH_ELECTRONIC_PAYMENTS_PROPERTY_KEY = "GroupWithElectronicPayments";
                
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="profile">The current <see cref="IProductProfile"/>.</param>
        public CashPaymentEventTemplateFactory(IProductProfile profile) : base(profile)
        {}

        /// <summary>
        /// Factory method to create a cash payment template from the specified cash payment event
        /// </summary>
        /// <returns>A new instance of a <see cref="ISAPICashPaymentEventTemplate"/>.</returns>
        public ISAPICashPaymentEventTemplate GetNewItem(ISAPICashPaymentEvent cashPaymentEvent)
        {
            // Defaults to false, so an event without the IsTaxInclusiveOnScreen property keeps its
            // line amounts as copied.
            bool isTaxInclusiveOnScreen = false;
            if (cashPaymentEvent.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                isTaxInclusiveOnScreen = cashPaymentEvent.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool();
            }

            ISAPICashPaymentEventTemplate template = GetNewItem();

            InterfaceCopier.CopyReferenceAndValueType(template, cashPaymentEvent);

            CopyEventPropertiesToTemplate(cashPaymentEvent, template);

            template.DocumentActionIntended = cashPaymentEvent.DocumentActionIntended;

            foreach (var eventLine in cashPaymentEvent.Lines)
            {
                var templateLine = GetLineByType(eventLine);

                // Lines without a tax transaction keep their amount. Example: a line of 100 with
                // effective tax 15 becomes 115 in the template when the flag is true, and stays
                // 100 otherwise.
                if(isTaxInclusiveOnScreen && eventLine.TaxTransaction != null)
                {
                    templateLine.Amount.Value += eventLine.TaxTransaction.EffectiveTaxAmount.Value;
                }
                
                template.Lines.Add(templateLine);
            }

            // Stored so the template shows whether its line amounts above had tax added.
            template.TaxInclusiveAmounts = isTaxInclusiveOnScreen;

            return template;
        }

        /// <summary>
        /// Saves an SAPICashPaymentEventTemplate from the specified cash payment event
        /// </summary>
        /// <param name="source">The cash payment event.</param>
        /// <param name="template">The cash payment template to save to.</param>
        public void Save2Template(ISAPICashPaymentEvent source, ISAPICashPaymentEventTemplate template)
        {
            InterfaceCopier.CopyReferenceAndValueType(template, source);

            // Existing template lines are removed first; otherwise every save would append the
            // event's lines after the ones already stored.
            while (template.Lines.Count > 0)
            {
                template.Lines.RemoveAt(0);
            }

            bool isTaxInclusiveOnScreen = false;
            
            CopyEventPropertiesToTemplate(source, template);

            if (source.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                isTaxInclusiveOnScreen = source.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool();
            }

            foreach (var eventLine in source.Lines)
            {
                var templateLine = GetLineByType(eventLine);

                if (isTaxInclusiveOnScreen && eventLine.TaxTransaction != null)
                {
                    templateLine.Amount.Value += eventLine.TaxTransaction.EffectiveTaxAmount.Value;
                }

                template.Lines.Add(templateLine);
            }

            template.TaxInclusiveAmounts = isTaxInclusiveOnScreen;
        }

        /// <summary>
        /// If the event lacks the key, the template's value, if any, is left untouched. If both
        /// have it, the template's entry is replaced rather than added a second time.
        /// </summary>
        private static void CopyEventPropertiesToTemplate(ISAPICashPaymentEvent evt, ISAPICashPaymentEventTemplate template)
        {
            if (evt.Properties.ContainsKey(GROUP_WITH_ELECTRONIC_PAYMENTS_PROPERTY_KEY))
            {
                var prop = evt.Properties[GROUP_WITH_ELECTRONIC_PAYMENTS_PROPERTY_KEY];

                if (template.Properties.ContainsKey(GROUP_WITH_ELECTRONIC_PAYMENTS_PROPERTY_KEY))
                {
                    template.Properties[GROUP_WITH_ELECTRONIC_PAYMENTS_PROPERTY_KEY] = prop;
                }
                else
                {
                    template.Properties.Add(GROUP_WITH_ELECTRONIC_PAYMENTS_PROPERTY_KEY, prop);
                }
            }
        }

        private ISAPICashPaymentEventLineTemplateBase GetLineByType(ICashPaymentEventLineBase eventLine)
        {
            ISAPICashPaymentEventLineTemplateBase templateLine;

            // Exact type comparison: only CashPaymentEventFinanceChargeLine itself takes the
            // finance charge branch. Any other line type, including a subclass of it, becomes a
            // plain line template.
            if (eventLine.GetType() == typeof(CashPaymentEventFinanceChargeLine))
            {
                templateLine = GetNewFinanceChargeLine();
                // The copy is typed by the finance charge line interface here and by the plain
                // line interface below, matching the kind of template line just created.
                InterfaceCopier.CopyReferenceAndValueType<ICashPaymentEventFinanceChargeLine>(templateLine, eventLine);
            }
            else
            {
                templateLine = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ICashPaymentEventLine>(templateLine, eventLine);
            }

            // With no tax transaction, the template line keeps whatever TaxCodeId it has after the
            // copy.
            if(eventLine.TaxTransaction != null)
            {
                templateLine.TaxCodeId = eventLine.TaxTransaction.TaxCodeId;
            }

            return templateLine;
        }

        /// <summary>
        /// Creates a new CashPaymentEventLineTemplate.
        /// </summary>
        /// <returns>A new line template.</returns>
        public ISAPICashPaymentEventLineTemplate GetNewLine()
        {
            return new CashPaymentEventLineTemplate();
        }

        /// <summary>
        /// Creates a new CashPaymentEventFinanceChargeLineTemplate.
        /// </summary>
        /// <returns>A new finance charge line template.</returns>
        public ISAPICashPaymentEventFinanceChargeLineTemplate GetNewFinanceChargeLine()
        {
            return new CashPaymentEventFinanceChargeLineTemplate();
        }
    }
}
