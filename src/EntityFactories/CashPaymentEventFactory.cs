/*
 * Creates cash payment events and each kind of line, builds events from a saved template, and
 * duplicates an existing event line by line. Duplication takes the generic copy with a new UID,
 * clears cached payment state, then rebuilds each line as a fresh object of the matching class.
 * Taxable lines get their own duplicated tax transaction. Building from a template copies its
 * values onto a new event, records the source template, and turns each template line into a
 * regular or finance-charge line.
 */
using System;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class CashPaymentEventFactory : AggregateFactory<ISAPICashPaymentEvent, CashPaymentEvent>, ICashPaymentEventFactory
    {
        public CashPaymentEventFactory(IProductProfile profile) : base(profile)
        {
        }

        static CashPaymentEventFactory()
        {
            RegisterType(typeof(ICashPaymentEvent), typeof(CashPaymentEvent));
            RegisterType(typeof(ICashPaymentEventLine), typeof(CashPaymentEventLine));
            RegisterType(typeof(ICashPaymentEventLineBase), typeof(CashPaymentEventLineBase));
            RegisterType(typeof(ICashPaymentEventFinanceChargeLine), typeof(CashPaymentEventFinanceChargeLine));
            RegisterType(typeof(ICashPaymentEventAdjustmentLine), typeof(CashPaymentEventAdjustmentLine));
            RegisterType(typeof(ICashPaymentEventElectronicPaymentFromCashPaymentLine), typeof(CashPaymentEventElectronicPaymentFromCashPaymentLine));
            RegisterType(typeof(ICashPaymentEventElectronicPaymentFromPayBillLine), typeof(CashPaymentEventElectronicPaymentFromPayBillLine));
            RegisterType(typeof(ICashPaymentEventElectronicPaymentFromEmployeePaymentLine), typeof(CashPaymentEventElectronicPaymentFromEmployeePaymentLine));
            RegisterType(typeof(ICashPaymentEventElectronicPaymentFromPayLiabilityLine), typeof(CashPaymentEventElectronicPaymentFromPayLiabilityLine));
        }

        public override ISAPICashPaymentEvent DuplicateItem(ISAPICashPaymentEvent original)
        {
            // The base call builds a new CashPaymentEvent, copies value members from the original,
            // and gives it a new UID and LastModified. The loop below then adds one new line per
            // original line.
            ISAPICashPaymentEvent duplicateEvent = base.DuplicateItem(original);
            // The reset runs after the base copy, so the duplicate starts with AllocatedAmount 0
            // and ChequeAlreadyPrinted false. This holds even if the original had, say, 150.00
            // allocated and a printed cheque.
            ResetCachedProperties(duplicateEvent);

            foreach (var Line in original.Lines)
            {
                ICashPaymentEventLineBase newLine;
                // The first matching test decides the class, so a line implementing several of
                // these interfaces gets the earliest one's class. The general electronic payment
                // line is tested last. Any other line type throws NotSupportedException, and the
                // lines already added stay on the duplicate.
                if (Line is ICashPaymentEventLine)
                    newLine = GetNewLine();
                else if (Line is ICashPaymentEventAdjustmentLine)
                    newLine = GetNewAdjustmentLine();
                else if (Line is ICashPaymentEventFinanceChargeLine)
                    newLine = GetNewFinanceChargeLine();
                else if (Line is ICashPaymentEventElectronicPaymentFromCashPaymentLine)
                    newLine = GetNewElectronicPaymentFromCashPaymentLine();
                else if (Line is ICashPaymentEventElectronicPaymentFromPayBillLine)
                    newLine = GetNewElectronicPaymentFromPayBillLine();
                else if (Line is ICashPaymentEventElectronicPaymentFromEmployeePaymentLine)
                    newLine = GetNewElectronicPaymentFromEmployeePaymentLine();
                else if (Line is ICashPaymentEventElectronicPaymentFromPayLiabilityLine)
                    newLine = GetNewElectronicPaymentFromPayLiabilityLine();
                else if (Line is ICashPaymentEventElectronicPaymentLine)
                    newLine = GetNewElectronicPaymentLine();
                else
                    throw new NotSupportedException();

                LinqEntityCopier.CopyValueTypes(newLine, Line);

                
                // The tax transaction is a reference, so the new line gets the result of
                // Duplicate() instead of the original's object. The cast below assumes the new
                // line is also an ITaxableLine; otherwise it throws InvalidCastException.
                if ((Line is ITaxableLine) && ((ITaxableLine)Line).TaxTransaction != null) 
                {
                    ISAPITaxTransaction taxTransaction = ((ISAPITaxTransaction)((ITaxableLine)Line).TaxTransaction).Duplicate();
                    ((ITaxableLine)newLine).TaxTransaction = taxTransaction;
                }

                duplicateEvent.Lines.Add(newLine);
            }

            return duplicateEvent;
        }

        private void ResetCachedProperties(ISAPICashPaymentEvent duplicateEvent)
        {
            // This writes through the existing AllocatedAmount object rather than replacing it, so
            // that object must be non-null on the new event.
            duplicateEvent.AllocatedAmount.Value = 0.0M;
            duplicateEvent.ChequeAlreadyPrinted = false;
        }

        /// <summary>
        /// Gets a new event with default values populated from the cash payment event template.
        /// </summary>
        /// <param name="cashPaymentEventTemplate">The cash payment event template.</param>
        /// <returns>An SAPICashPaymentEvent with default values populated from the cash payment event template</returns>
        public ISAPICashPaymentEvent GetNewItem(ISAPICashPaymentEventTemplate cashPaymentEventTemplate)
        {
            // Starts from the base GetNewItem, so the event has a new UID and LastModified before
            // template values are copied onto it.
            ISAPICashPaymentEvent newCashPaymentEvent = GetNewItem();

            InterfaceCopier.CopyReferenceAndValueType<ISAPICashPaymentEvent>(newCashPaymentEvent, cashPaymentEventTemplate);

            // Set explicitly after the general copy, recording the template's Id as the source and
            // carrying over the intended document action.
            newCashPaymentEvent.SourceTemplateId = cashPaymentEventTemplate.Id;
            newCashPaymentEvent.DocumentActionIntended = cashPaymentEventTemplate.DocumentActionIntended;
            // Tax-inclusive display is stored as an event property keyed by IsTaxInclusiveOnScreen
            // rather than as a field.
            newCashPaymentEvent.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, new PropertyObject(cashPaymentEventTemplate.TaxInclusiveAmounts));
            // Lines are appended in template order, one new line per template line.
            foreach (ISAPICashPaymentEventLineTemplateBase templateLine in cashPaymentEventTemplate.Lines)
            {
                newCashPaymentEvent.Lines.Add(GetLineByType(templateLine));
            }

            return newCashPaymentEvent;
        }

        private ISAPICashPaymentEventLineBase GetLineByType(ISAPICashPaymentEventLineTemplateBase templateLine)
        {
            ISAPICashPaymentEventLineBase newLine;

            // This compares the exact runtime type, so only
            // CashPaymentEventFinanceChargeLineTemplate itself becomes a finance-charge line. Any
            // other template line, including a subclass, takes the regular branch and must
            // implement ICashPaymentEventLineTemplate, or the cast throws.
            if (((object)templateLine).GetType() == typeof(CashPaymentEventFinanceChargeLineTemplate))
            {
                newLine = GetNewFinanceChargeLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPICashPaymentEventFinanceChargeLine>(newLine, templateLine);
                // AccountId is set from the template after the interface copy, so it holds the
                // template's value whatever the copy did.
                newLine.AccountId = ((ICashPaymentEventFinanceChargeLineTemplate)templateLine).AccountId;
            }
            else
            {
                newLine = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ICashPaymentEventLineTemplate>(newLine, (ICashPaymentEventLineTemplate)templateLine);
                newLine.AccountId = ((ICashPaymentEventLineTemplate)templateLine).AccountId;
            }

            return newLine;
        }

        public ISAPICashPaymentEventLine GetNewLine()
        {
            return new CashPaymentEventLine();
        }

        public ISAPICashPaymentEventFinanceChargeLine GetNewFinanceChargeLine()
        {
            return new CashPaymentEventFinanceChargeLine();
        }

        public ICashPaymentEventElectronicPaymentLine GetNewElectronicPaymentLine()
        {
            return new CashPaymentEventElectronicPaymentLine();
        }

        public ICashPaymentEventElectronicPaymentFromCashPaymentLine GetNewElectronicPaymentFromCashPaymentLine()
        {
            return new CashPaymentEventElectronicPaymentFromCashPaymentLine();
        }

        public ICashPaymentEventElectronicPaymentFromPayBillLine GetNewElectronicPaymentFromPayBillLine()
        {
            return new CashPaymentEventElectronicPaymentFromPayBillLine();
        }

        public ICashPaymentEventElectronicPaymentFromEmployeePaymentLine GetNewElectronicPaymentFromEmployeePaymentLine()
        {
            return new CashPaymentEventElectronicPaymentFromEmployeePaymentLine();
        }

        public ICashPaymentEventElectronicPaymentFromPayLiabilityLine GetNewElectronicPaymentFromPayLiabilityLine()
        {
            return new CashPaymentEventElectronicPaymentFromPayLiabilityLine();
        }

        public ISAPICashPaymentEventAdjustmentLine GetNewAdjustmentLine()
        {
            return new CashPaymentEventAdjustmentLine();
        }
    }
}
