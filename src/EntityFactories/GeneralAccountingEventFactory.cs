/*
 * Builds general accounting events in three ways: blank, from a saved template, or as a duplicate
 * of another event. The template path copies shared fields by interface, records the template id,
 * stores the template's tax-inclusive flag as an event property, and builds a new line for each
 * template line with its account and effective tax. The duplicate path has the base class create
 * the header, then adds a new line for each source line and gives any taxable line its own
 * duplicated tax transaction.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class GeneralAccountingEventFactory
        : BusinessEventAggregateFactory<ISAPIGeneralAccountingEvent, GeneralAccountingEvent>, IGeneralAccountingEventFactory
    {
        public GeneralAccountingEventFactory(IProductProfile profile)
            : base(profile)
        {
        }

        static GeneralAccountingEventFactory()
        {
            RegisterType(typeof(IGeneralAccountingEvent), typeof(GeneralAccountingEvent));
            RegisterType(typeof(IGeneralAccountingEventLine), typeof(GeneralAccountingEventLine));
        }

        public ISAPIGeneralAccountingEvent GetNewItem(ISAPIGeneralAccountingEventTemplate source)
        {
            var retval = GetNewItem();

            InterfaceCopier.CopyReferenceAndValueType(retval, source);

            retval.SourceTemplateId = source.Id;
            // The template factory's GetNewItem and Save2Template read this key back, defaulting
            // to false when it is absent, to decide whether to add tax into line amounts.
            retval.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen,
                new PropertyObject(source.TaxInclusiveAmounts));

            foreach (var line in source.Lines)
            {
                var retLine = GetNewLine();

                InterfaceCopier.CopyReferenceAndValueType(retLine, line);

                retLine.AccountId = line.AccountId;
                // Account and effective tax are assigned explicitly, in addition to whatever the
                // interface copy carries.
                retLine.EffectiveTaxAmount = line.EffectiveTaxAmount;

                retval.Lines.Add(retLine);
            }

            return retval;
        }

        public ISAPIGeneralAccountingEventLine GetNewLine()
        {
            return new GeneralAccountingEventLine();
        }

        /// <summary>
        /// The header comes from the base duplicate, and each line is rebuilt here so that the new
        /// event holds its own line objects rather than the source's.
        /// </summary>
        public override ISAPIGeneralAccountingEvent DuplicateItem(ISAPIGeneralAccountingEvent other)
        {
            var retval = base.DuplicateItem(other);

            foreach (var line in other.Lines)
            {
                var newLine = GetNewLine();
                // Copies the line's value-type fields; the tax transaction is handled separately
                // below.
                LinqEntityCopier.CopyValueTypes(newLine, line);

                // Lines that are not taxable or have no tax transaction are added without one. The
                // rest get a duplicate rather than the source's own instance.
                if (line is ITaxableLine && ((ITaxableLine) line).TaxTransaction != null)
                {
                    var taxTransaction = ((ISAPITaxTransaction) ((ITaxableLine) line).TaxTransaction).Duplicate();
                    ((ITaxableLine) newLine).TaxTransaction = taxTransaction;
                }

                retval.Lines.Add(newLine);
            }

            return retval;
        }
    }
}
