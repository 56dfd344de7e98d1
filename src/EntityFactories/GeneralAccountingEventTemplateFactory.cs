/*
 * Turns general accounting events into templates, either as a new template or by overwriting an
 * existing one. Both paths read the tax-inclusive flag from the event's properties, defaulting to
 * false when the key is absent, copy shared fields by interface, rebuild the template lines from
 * the event lines, and store the flag on the template. When amounts are tax-inclusive, each line's
 * effective tax is added into its amount.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class GeneralAccountingEventTemplateFactory
        : AggregateFactory<ISAPIGeneralAccountingEventTemplate, Entities.GeneralAccountingEventTemplate>,
        IGeneralAccountingEventTemplateFactory
    {
        public GeneralAccountingEventTemplateFactory(IProductProfile profile)
            : base(profile)
        {
        }

        public ISAPIGeneralAccountingEventTemplate GetNewItem(ISAPIGeneralAccountingEvent actualEvent)
        {
            var taxInclusive = false;
            if (actualEvent.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
                taxInclusive = actualEvent.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool();

            var retval = GetNewItem();

            InterfaceCopier.CopyReferenceAndValueType(retval, actualEvent);

            foreach (var line in actualEvent.Lines)
            {
                var retLine = GetNewLine();

                InterfaceCopier.CopyReferenceAndValueType(retLine, line);

                retLine.AccountId = line.AccountId;

                if (line.TaxTransaction != null)
                {
                    retLine.TaxCodeId = line.TaxTransaction.TaxCodeId;
                    retLine.EffectiveTaxAmount = line.TaxTransaction.EffectiveTaxAmount;

                    // Example: a line of 100 with effective tax 10 becomes 110 when tax-inclusive
                    // and stays 100 otherwise. In both cases the 10 is kept in EffectiveTaxAmount.
                    if (taxInclusive)
                        retLine.Amount.Value += line.TaxTransaction.EffectiveTaxAmount.Value;
                }

                retval.Lines.Add(retLine);
            }

            retval.TaxInclusiveAmounts = taxInclusive;

            return retval;
        }

        /// <summary>
        /// Overwrites the template in place: first the header fields are copied, then all existing
        /// lines are replaced by lines built from the source event.
        /// </summary>
        public void Save2Template(ISAPIGeneralAccountingEvent source, ISAPIGeneralAccountingEventTemplate template)
        {
            InterfaceCopier.CopyReferenceAndValueType(template, source);

            // The loop removes lines from the front until none remain, so the template ends up
            // with only the event's lines and not the old ones as well.
            while (template.Lines.Count > 0)
                template.Lines.RemoveAt(0);

            var taxInclusive = false;
            if (source.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
                taxInclusive = source.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen].ToBool();

            // first counts every line, including lines without tax, so only the first line can set
            // IsCollected. If that line has no tax transaction, IsCollected is not set from any
            // line.
            var first = 1;
            foreach (var line in source.Lines)
            {
                var retLine = GetNewLine();

                InterfaceCopier.CopyReferenceAndValueType(retLine, line);

                retLine.AccountId = line.AccountId;
                if (line.TaxTransaction != null)
                {
                    if (first == 1)
                        template.IsCollected = line.TaxTransaction.IsCollected;

                    retLine.TaxCodeId = line.TaxTransaction.TaxCodeId;

                    // This adds tax to the amount exactly as GetNewItem does, but this path stores
                    // no effective tax amount on the line.
                    if (taxInclusive)
                        retLine.Amount.Value += line.TaxTransaction.EffectiveTaxAmount.Value;
                }

                template.Lines.Add(retLine);
                first++;
            }

            template.TaxInclusiveAmounts = taxInclusive;
        }

        public ISAPIGeneralAccountingEventLineTemplate GetNewLine()
        {
            return new GeneralAccountingEventLineTemplate();
        }
    }
}
