/*
 * Builds cash receipt event templates from recorded cash receipt events, either as a new template
 * or by overwriting an existing one. Both paths copy the event's interface members onto the
 * template. They then give the template its own payment details object, filled from the bank, card
 * or base payment interface the event carries, and rebuild every line through GetLineByType. When
 * the event's IsTaxInclusiveOnScreen property is true, each line's effective tax is added to its
 * amount and the template is flagged as tax inclusive. Of the event's properties, only the
 * GroupWithUndepositedFunds entry is carried over, and the cheque number is blanked on bank
 * payment details.
 */
namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Services.API.Templates;
    using VALNEVIK.Huxley.Services.API.ValueObjects;

    /// <summary>
    /// Implementation of <see cref="ICashReceiptEventTemplateFactory"/>.
    /// </summary>
    internal class CashReceiptEventTemplateFactory : AggregateFactory<ISAPICashReceiptEventTemplate, CashReceiptEventTemplate>, ICashReceiptEventTemplateFactory
    {
        /// <summary>
        /// Key of the one event property that CopyEventPropertiesToTemplate carries into the
        /// template; no other property entries are copied by it.
        /// </summary>
        private const string GROUP_WITH_UNDEPOSITED_FUNDS_PROPERTY_KEY =
            "GroupWithUndepositedFunds";

        /// <summary>
        /// Initializes a new instance of the <see cref="CashReceiptEventTemplateFactory"/> class.
        /// </summary>
        /// <param name="profile">The profile of the aggregate to create</param>
        public CashReceiptEventTemplateFactory(IProductProfile profile) : base(profile)
        { 
        }

        /// <summary>
        /// Creates an aggregate of type <see cref="ISAPICashReceiptEventTemplate"/>.
        /// </summary>
        /// <param name="actualEvent">Event to use to initialise the default properties of the new entity.</param>
        /// <returns>
        /// The requested <see cref="ISAPICashReceiptEventTemplate"/>.
        /// </returns>
        public ISAPICashReceiptEventTemplate GetNewItem(ISAPICashReceiptEvent actualEvent)
        {
            // Starts from a fresh aggregate from the base factory, then copies the members of the
            // template interface from the event onto it.
            var template = this.GetNewItem();
            InterfaceCopier.CopyReferenceAndValueType<ISAPICashReceiptEventTemplate>(template, actualEvent);

            // Payment details are rebuilt only when the event has them, and a new value object is
            // used so the template gets its own instance rather than the event's.
            if (actualEvent.PaymentBankingDetails != null)
            {
                template.PaymentBankingDetails = this.GetNewPaymentDetails();
                if (actualEvent.PaymentBankingDetails is ISAPIBankPaymentDetails)
                {
                    InterfaceCopier.CopyReferenceAndValueType<ISAPIBankPaymentDetails>(
                        template.PaymentBankingDetails,
                        (ISAPIBankPaymentDetails)actualEvent.PaymentBankingDetails);
                }

                // The card and base branches form an if/else, so bank details that are not card
                // details get both the bank copy above and the base copy, while card details get
                // only the card copy after any bank copy.
                if (actualEvent.PaymentBankingDetails is ISAPICardPaymentDetails)
                {
                    InterfaceCopier.CopyReferenceAndValueType<ISAPICardPaymentDetails>(
                        template.PaymentBankingDetails,
                        (ISAPICardPaymentDetails)actualEvent.PaymentBankingDetails);
                }
                else
                {
                    InterfaceCopier.CopyReferenceAndValueType<ISAPIPaymentDetails>(
                        template.PaymentBankingDetails,
                        actualEvent.PaymentBankingDetails);
                }
            }

            // Lines, the tax-inclusive flag, the undeposited-funds property and the cheque number
            // are applied after the bulk copy, so these values take precedence over it.
            this.PatchTemplateOnCopyFromEvent(template, actualEvent);
            return template;
        }

        /// <summary>
        /// Finishes a template built by GetNewItem: appends a converted copy of each event line to
        /// the template's Lines without clearing them first, records whether amounts are tax
        /// inclusive, and blanks the cheque number.
        /// </summary>
        private void PatchTemplateOnCopyFromEvent(
            ISAPICashReceiptEventTemplate cashReceiptEventTemplate,
            ISAPICashReceiptEvent actualEvent)
        {
            CopyEventPropertiesToTemplate(actualEvent, cashReceiptEventTemplate);
            var entryIsTaxInclusive = false;
            // The flag defaults to false when the property is missing; otherwise its stored value
            // is converted with ToBool.
            if (actualEvent.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                entryIsTaxInclusive = actualEvent.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool();
            }

            foreach (var line in actualEvent.Lines)
            {
                var thisLine = this.GetLineByType(line);
                // When the event was entered tax inclusive, the line's effective tax is added to
                // the copied amount, e.g. 100 with effective tax 20 gives 120; lines without a tax
                // transaction keep their amount.
                if (entryIsTaxInclusive && line.TaxTransaction != null)
                {
                    thisLine.Amount.Value += line.TaxTransaction.EffectiveTaxAmount.Value;
                }

                cashReceiptEventTemplate.Lines.Add(thisLine);
            }

            cashReceiptEventTemplate.TaxInclusiveAmounts = entryIsTaxInclusive;

            // The cheque number is cleared only when the template's payment details implement the
            // bank interface; null or any other kind is left alone.
            var paymentDetails = cashReceiptEventTemplate.PaymentBankingDetails as ISAPIBankPaymentDetails;
            if (paymentDetails != null)
            {
                paymentDetails.ChequeNumber = string.Empty;
            }
        }

        /// <summary>
        /// Gets a new payment details value object.
        /// </summary>
        /// <returns>An entity of IPaymentDetails.</returns>
        public IPaymentDetails GetNewPaymentDetails()
        {
            // Each call returns a new instance, which both template-building paths rely on to keep
            // the template's payment details separate from the event's.
            return new PaymentDetailsVO();
        }

        /// <summary>
        /// Copies an instance of type
        /// <see cref="ISAPICashReceiptEvent"/> to an instance of type <see cref="ISAPICashReceiptEventTemplate"/>.
        /// </summary>
        /// <param name="source">The item to be copied.</param>
        /// <param name="template">The destination item for the copy.</param>
        public void Save2Template(ISAPICashReceiptEvent source, ISAPICashReceiptEventTemplate template)
        {
            // Copies only the members of the event interface onto the existing template, then
            // empties its Lines so the rebuild below replaces the previous lines rather than
            // appending to them.
            InterfaceCopier.CopyReferenceAndValueType<ISAPICashReceiptEvent>(template, source);
            while (template.Lines.Count > 0)
            {
                template.Lines.RemoveAt(0);
            }

            // As in GetNewItem, the template gets its own copy of the event's payment details and
            // the cheque number is cleared on that copy.
            template.PaymentBankingDetails = null;
            if (source.PaymentBankingDetails != null)
            {
                template.PaymentBankingDetails = this.GetNewPaymentDetails();
                if (source.PaymentBankingDetails is ISAPIBankPaymentDetails)
                {
                    InterfaceCopier.CopyReferenceAndValueType<ISAPIBankPaymentDetails>(
                        template.PaymentBankingDetails,
                        (ISAPIBankPaymentDetails)source.PaymentBankingDetails);
                }

                if (source.PaymentBankingDetails is ISAPICardPaymentDetails)
                {
                    InterfaceCopier.CopyReferenceAndValueType<ISAPICardPaymentDetails>(
                        template.PaymentBankingDetails,
                        (ISAPICardPaymentDetails)source.PaymentBankingDetails);
                }
                else
                {
                    InterfaceCopier.CopyReferenceAndValueType<ISAPIPaymentDetails>(
                        template.PaymentBankingDetails,
                        source.PaymentBankingDetails);
                }

                var bankDetails = template.PaymentBankingDetails as ISAPIBankPaymentDetails;
                if (bankDetails != null)
                {
                    bankDetails.ChequeNumber = string.Empty;
                }
            }

            var entryIsTaxInclusive = false;
            // Same default-false reading of the tax-inclusive flag as in
            // PatchTemplateOnCopyFromEvent.
            if (source.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                entryIsTaxInclusive = source.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool();
            }

            CopyEventPropertiesToTemplate(source, template);

            foreach (var line in source.Lines)
            {
                var thisLine = this.GetLineByType(line);
                if (entryIsTaxInclusive && line.TaxTransaction != null)
                {
                    thisLine.Amount.Value += line.TaxTransaction.EffectiveTaxAmount.Value;
                }

                template.Lines.Add(thisLine);
            }

            // Set after the loop so the template's flag matches the amounts just written to its
            // lines.
            template.TaxInclusiveAmounts = entryIsTaxInclusive;
        }

        /// <summary>
        /// Converts one event line into a new template line of the matching kind, carrying over its
        /// interface members, account and tax code.
        /// </summary>
        private ISAPICashReceiptEventLineTemplateBase GetLineByType(ICashReceiptEventLineBase eventLine)
        {
            var type = eventLine.GetType();
            ISAPICashReceiptEventLineTemplateBase line = null;
            // Exact type comparison: only an object whose runtime type is
            // CashReceiptEventFinanceChargeLine becomes a finance charge template line; any other
            // type, including a subclass, becomes an ordinary line.
            if (type == typeof(CashReceiptEventFinanceChargeLine))
            {
                line = this.GetNewFinanceChargeLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPICashReceiptEventFinanceChargeLineTemplate>(line, eventLine);
                // AccountId is assigned explicitly after the interface copy, through the base
                // template line interface.
                line.AccountId = eventLine.AccountId;
            }
            else
            {
                line = this.GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPICashReceiptEventLineTemplate>(line, eventLine);
                line.AccountId = eventLine.AccountId;
            }

            // The tax code comes from the event line's tax transaction; without one, TaxCodeId
            // keeps whatever the copy or the new line left in it.
            if (eventLine.TaxTransaction != null)
            {
                line.TaxCodeId = eventLine.TaxTransaction.TaxCodeId;
            }

            return line;
        }

        /// <summary>
        /// Gets a new line with correct type.
        /// </summary>
        /// <returns>CashReceiptEventLineTemplate.</returns>
        public ISAPICashReceiptEventLineTemplate GetNewLine()
        {
            return new CashReceiptEventLineTemplate();
        }

        /// <summary>
        /// Returns a new finance charge template line; GetLineByType uses it for finance charge
        /// event lines.
        /// </summary>
        public ISAPICashReceiptEventFinanceChargeLineTemplate GetNewFinanceChargeLine()
        {
            return new CashReceiptEventFinanceChargeLineTemplate();
        }

        /// <summary>
        /// Copies just the undeposited-funds grouping entry, replacing an existing one on the
        /// template or adding it; when the event lacks the key, the template's properties are
        /// untouched.
        /// </summary>
        private static void CopyEventPropertiesToTemplate(ISAPICashReceiptEvent evt, ISAPICashReceiptEventTemplate template)
        {
            if (evt.Properties.ContainsKey(GROUP_WITH_UNDEPOSITED_FUNDS_PROPERTY_KEY))
            {
                var property = evt.Properties[GROUP_WITH_UNDEPOSITED_FUNDS_PROPERTY_KEY];
                if (template.Properties.ContainsKey(GROUP_WITH_UNDEPOSITED_FUNDS_PROPERTY_KEY))
                {
                    template.Properties[GROUP_WITH_UNDEPOSITED_FUNDS_PROPERTY_KEY] = property;
                }
                else
                {
                    template.Properties.Add(GROUP_WITH_UNDEPOSITED_FUNDS_PROPERTY_KEY, property);
                }
            }
        }
    }
}
