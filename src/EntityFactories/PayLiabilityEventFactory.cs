/*
 * Builds pay liability event aggregates and their typed lines in three ways: empty, as deep copies
 * of an existing event, or filled from employee payment events. DuplicateItem copies the header
 * through the base class and gives it a new UID. It then rebuilds every line as a new instance of
 * the same line kind, chosen by GetDuplicateLine, and recreates each of the line's pay liability
 * details. The overloads that take employee payment events make one line for a single payroll
 * category. They add one detail per payment event that has a matching financial line, carrying
 * over that event's id, the line's id and the amount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

// ReSharper disable once CheckNamespace

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// Callers receive new entities through the ISAPI-prefixed interfaces, while the objects behind
    /// them are always the concrete types from the Entities namespace.
    /// </summary>
    internal class PayLiabilityEventFactory : AggregateFactory<ISAPIPayLiabilityEvent, Entities.PayLiabilityEvent>, IPayLiabilityEventFactory
    {
        public PayLiabilityEventFactory(IProductProfile profile) : base(profile) { }

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used. It pairs
        /// each pay liability event interface, and each of the six line interfaces, with its
        /// concrete entity through the base class's RegisterType.
        /// </summary>
        static PayLiabilityEventFactory()
        {
            RegisterType(typeof(IPayLiabilityEvent), typeof(Entities.PayLiabilityEvent));
            RegisterType(typeof(IPayLiabilityEventDeductionLine), typeof(Entities.PayLiabilityEventDeductionLine));
            RegisterType(typeof(IPayLiabilityEventExpenseLine), typeof(Entities.PayLiabilityEventExpenseLine));
            RegisterType(typeof(IPayLiabilityEventSuperannuationDeductionAfterTaxLine), typeof(Entities.PayLiabilityEventSuperannuationDeductionAfterTaxLine));
            RegisterType(typeof(IPayLiabilityEventSuperannuationDeductionBeforeTaxLine), typeof(Entities.PayLiabilityEventSuperannuationDeductionBeforeTaxLine));
            RegisterType(typeof(IPayLiabilityEventSuperannuationExpenseLine), typeof(Entities.PayLiabilityEventSuperannuationExpenseLine));
            RegisterType(typeof(IPayLiabilityEventTaxLine), typeof(Entities.PayLiabilityEventTaxLine));
        }

        /// <summary>
        /// Returns a fresh event with no lines added here. DuplicateItem is the path that fills
        /// lines.
        /// </summary>
        public override ISAPIPayLiabilityEvent GetNewItem()
        {
            return new Entities.PayLiabilityEvent();
        }

        public override ISAPIPayLiabilityEvent DuplicateItem(ISAPIPayLiabilityEvent original)
        {
            var duplicate = base.DuplicateItem(original);
            // Without a new UID the copy would carry the original's identifier.
            duplicate.UID = Guid.NewGuid();
            // Each original line gives exactly one new line, appended in the original order. For
            // example, two lines holding three details each produce two new lines and six new
            // detail objects.
            foreach (var originalLine in original.Lines)
            {
                // Only an empty line of the same kind is made here. Values come from the copy on
                // the next line, and details come from the inner loop.
                var duplicateLine = GetDuplicateLine(originalLine);
                LinqEntityCopier.CopyValueTypes(duplicateLine, originalLine, false);  // The lines have lists that we want to deal with separately.
                // Clearing first means the copied line holds only the detail objects built below,
                // so no detail object is shared with the original line.
                duplicateLine.PayLiabilityDetails.Clear();
                foreach (var originalPayLiabilityDetail in originalLine.PayLiabilityDetails)
                {
                    // Each detail is a new entity whose value-type members are copied from the
                    // original.
                    var duplicatePayLiabilityDetail = GetNewPayLiabilityDetails();
                    LinqEntityCopier.CopyValueTypes(duplicatePayLiabilityDetail, originalPayLiabilityDetail, false);
                    // The cast is needed because the parameterless GetNewPayLiabilityDetails
                    // returns ISAPIPayLiabilityDetails, while the collection takes
                    // IPayLiabilityDetails.
                    duplicateLine.PayLiabilityDetails.Add((IPayLiabilityDetails)duplicatePayLiabilityDetail);
                }
                duplicate.Lines.Add(duplicateLine);
            }
            return duplicate;
        }

        /// <summary>
        /// The first matching interface test wins, so the order of the branches matters only if an
        /// entity implements more than one line interface. A new line kind needs a branch here as
        /// well as a RegisterType call in the static constructor; otherwise duplication throws on
        /// it.
        /// </summary>
        private IPayLiabilityEventLineBase GetDuplicateLine(IPayLiabilityEventLineBase line)
        {
            IPayLiabilityEventLineBase duplicateLine;
            if (line is IPayLiabilityEventDeductionLine)
            {
                duplicateLine = GetNewDeductionLine();
            }
            else if (line is IPayLiabilityEventExpenseLine)
            {
                duplicateLine = GetNewExpenseLine();
            }
            else if (line is IPayLiabilityEventSuperannuationDeductionAfterTaxLine)
            {
                duplicateLine = GetNewSuperannuationDeductionAfterTaxLine();
            }
            else if (line is IPayLiabilityEventSuperannuationDeductionBeforeTaxLine)
            {
                duplicateLine = GetNewSuperannuationDeductionBeforeTaxLine();
            }
            else if (line is IPayLiabilityEventSuperannuationExpenseLine)
            {
                duplicateLine = GetNewSuperannuationExpenseLine();
            }
            else if (line is IPayLiabilityEventTaxLine)
            {
                duplicateLine = GetNewTaxLine();
            }
            else
            {
                // This throw leaves the duplicate partly built, because earlier lines have already
                // been added to it.
                throw new NotImplementedException("Line type not handled in Factory.DuplicateItem()");
            }
            return duplicateLine;
        }

        /// <summary>
        /// This and the next five parameterless creators return blank lines with no payroll
        /// category set. The overloads further down call them and then set the category.
        /// </summary>
        public ISAPIPayLiabilityEventDeductionLine GetNewDeductionLine()
        {
            return new Entities.PayLiabilityEventDeductionLine();
        }

        public ISAPIPayLiabilityEventExpenseLine GetNewExpenseLine()
        {
            return new Entities.PayLiabilityEventExpenseLine();
        }

        public ISAPIPayLiabilityEventSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine()
        {
            return new Entities.PayLiabilityEventSuperannuationDeductionAfterTaxLine();
        }

        public ISAPIPayLiabilityEventSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine()
        {
            return new Entities.PayLiabilityEventSuperannuationDeductionBeforeTaxLine();
        }

        public ISAPIPayLiabilityEventSuperannuationExpenseLine GetNewSuperannuationExpenseLine()
        {
            return new Entities.PayLiabilityEventSuperannuationExpenseLine();
        }

        public ISAPIPayLiabilityEventTaxLine GetNewTaxLine()
        {
            return new Entities.PayLiabilityEventTaxLine();
        }

        /// <summary>
        /// Payment events with no deduction lines at all are skipped. For each remaining event,
        /// Single must find exactly one deduction line in the requested category; otherwise it
        /// throws InvalidOperationException. For example: event A has deduction lines for
        /// categories 5 and 7, event B has none, and event C has one for category 5. Asking for 5
        /// yields two details, from A and C, while asking for 7 throws on C.
        /// </summary>
        public ISAPIPayLiabilityEventDeductionLine GetNewDeductionLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int deductionPayrollCategoryId)
        {
            var deductionLine = GetNewDeductionLine();
            deductionLine.DeductionPayrollCategoryId = deductionPayrollCategoryId;
            // ToList runs the whole query before any Add. A failing Single therefore stops the
            // method before the new line receives any detail.
            foreach (var payLiabilityDetails in employeePaymentEvents
                .Select(employeePaymentEvent => new
                {
                    employeePaymentEvent,
                    deductionLines = employeePaymentEvent.Lines.OfType<IEmployeePaymentEventDeductionLine>(),
                })
                .Where(a => a.deductionLines.Any())
                .Select(a => new 
                {
                    a.employeePaymentEvent,
                    deductionLine = a.deductionLines.Single(l => l.DeductionPayrollCategoryId == deductionPayrollCategoryId),
                })
                .Select(a => GetNewPayLiabilityDetails(a.employeePaymentEvent, a.deductionLine))
                .ToList())
            {
                deductionLine.PayLiabilityDetails.Add(payLiabilityDetails);
            }
            return deductionLine;
        }

        /// <summary>
        /// Follows the same rules as the deduction overload, applied to expense lines. An event
        /// with expense lines, but not exactly one in the requested category, makes Single throw.
        /// </summary>
        public ISAPIPayLiabilityEventExpenseLine GetNewExpenseLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int expensePayrollCategoryId)
        {
            var expenseLine = GetNewExpenseLine();
            expenseLine.ExpensePayrollCategoryId = expensePayrollCategoryId;
            foreach (var payLiabilityDetails in employeePaymentEvents
                .Select(employeePaymentEvent => new
                {
                    employeePaymentEvent,
                    expenseLines = employeePaymentEvent.Lines.OfType<IEmployeePaymentEventExpenseLine>(),
                })
                .Where(a => a.expenseLines.Any())
                .Select(a => new 
                {
                    a.employeePaymentEvent,
                    expenseLine = a.expenseLines.Single(l => l.ExpensePayrollCategoryId == expensePayrollCategoryId),
                })
                .Select(a => GetNewPayLiabilityDetails(a.employeePaymentEvent, a.expenseLine))
                .ToList())
            {
                expenseLine.PayLiabilityDetails.Add(payLiabilityDetails);
            }
            return expenseLine;
        }

        /// <summary>
        /// The CardId filter runs first, so payment events for other cards are never inspected and
        /// cannot make Single throw. Within the matching card's events, the any-then-Single rule of
        /// the deduction overload applies to after-tax superannuation deduction lines.
        /// </summary>
        public ISAPIPayLiabilityEventSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId)
        {
            var superannuationLine = GetNewSuperannuationDeductionAfterTaxLine();
            superannuationLine.SuperannuationDeductionAfterTaxPayrollCategoryId = superannuationPayrollCategoryId;
            foreach (var payLiabilityDetails in employeePaymentEvents
                .Where(employeePaymentEvent => employeePaymentEvent.CardId == cardId)
                .Select(employeePaymentEvent => new
                {
                    employeePaymentEvent,
                    superLines = employeePaymentEvent.Lines.OfType<IEmployeePaymentEventSuperannuationDeductionAfterTaxLine>(),
                })
                .Where(a => a.superLines.Any())
                .Select(a => new 
                {
                    a.employeePaymentEvent,
                    superLine = a.superLines.Single(l => l.SuperannuationDeductionAfterTaxPayrollCategoryId == superannuationPayrollCategoryId),
                })
                .Select(a => GetNewPayLiabilityDetails(a.employeePaymentEvent, a.superLine))
                .ToList())
            {
                superannuationLine.PayLiabilityDetails.Add(payLiabilityDetails);
            }
            return superannuationLine;
        }

        /// <summary>
        /// Identical in shape to the after-tax overload: card filter first, then exactly one
        /// before-tax superannuation deduction line per event that has any.
        /// </summary>
        public ISAPIPayLiabilityEventSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId)
        {
            var superannuationLine = GetNewSuperannuationDeductionBeforeTaxLine();
            superannuationLine.SuperannuationDeductionBeforeTaxPayrollCategoryId = superannuationPayrollCategoryId;
            foreach (var payLiabilityDetails in employeePaymentEvents
                .Where(employeePaymentEvent => employeePaymentEvent.CardId == cardId)
                .Select(employeePaymentEvent => new
                {
                    employeePaymentEvent,
                    superLines = employeePaymentEvent.Lines.OfType<IEmployeePaymentEventSuperannuationDeductionBeforeTaxLine>(),
                })
                .Where(a => a.superLines.Any())
                .Select(a => new 
                {
                    a.employeePaymentEvent,
                    superLine = a.superLines.Single(l => l.SuperannuationDeductionBeforeTaxPayrollCategoryId == superannuationPayrollCategoryId),
                })
                .Select(a => GetNewPayLiabilityDetails(a.employeePaymentEvent, a.superLine))
                .ToList())
            {
                superannuationLine.PayLiabilityDetails.Add(payLiabilityDetails);
            }
            return superannuationLine;
        }

        /// <summary>
        /// Identical in shape to the other superannuation overloads. It selects superannuation
        /// expense lines by their category after filtering on cardId.
        /// </summary>
        public ISAPIPayLiabilityEventSuperannuationExpenseLine GetNewSuperannuationExpenseLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId)
        {
            var superannuationLine = GetNewSuperannuationExpenseLine();
            superannuationLine.SuperannuationExpensePayrollCategoryId = superannuationPayrollCategoryId;
            foreach (var payLiabilityDetails in employeePaymentEvents
                .Where(employeePaymentEvent => employeePaymentEvent.CardId == cardId)
                .Select(employeePaymentEvent => new
                {
                    employeePaymentEvent,
                    superLines = employeePaymentEvent.Lines.OfType<IEmployeePaymentEventSuperannuationExpenseLine>(),
                })
                .Where(a => a.superLines.Any())
                .Select(a => new 
                {
                    a.employeePaymentEvent,
                    superLine = a.superLines.Single(l => l.SuperannuationExpensePayrollCategoryId == superannuationPayrollCategoryId),
                })
                .Select(a => GetNewPayLiabilityDetails(a.employeePaymentEvent, a.superLine))
                .ToList())
            {
                superannuationLine.PayLiabilityDetails.Add(payLiabilityDetails);
            }
            return superannuationLine;
        }

        /// <summary>
        /// Has no card filter, like the deduction and expense overloads. Every payment event with
        /// tax lines must hold exactly one tax line for the requested category.
        /// </summary>
        public ISAPIPayLiabilityEventTaxLine GetNewTaxLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int taxPayrollCategoryId)
        {
            var taxLine = GetNewTaxLine();
            taxLine.TaxPayrollCategoryId = taxPayrollCategoryId;
            foreach (var payLiabilityDetails in employeePaymentEvents
                .Select(employeePaymentEvent => new 
                {
                    employeePaymentEvent,
                    taxLines = employeePaymentEvent.Lines.OfType<IEmployeePaymentEventTaxLine>(),
                })
                .Where(a => a.taxLines.Any())
                .Select(a => new 
                {
                    a.employeePaymentEvent,
                    taxLine = a.taxLines.Single(l => l.TaxPayrollCategoryId == taxPayrollCategoryId),
                })
                .Select(a => GetNewPayLiabilityDetails(a.employeePaymentEvent, a.taxLine))
                .ToList())
            {
                taxLine.PayLiabilityDetails.Add(payLiabilityDetails);
            }
            return taxLine;
        }

        /// <summary>
        /// Links a new detail to its source through both the payment event id and the financial
        /// line id. The amount is the only value copied from the line.
        /// </summary>
        public IPayLiabilityDetails GetNewPayLiabilityDetails(IEmployeePaymentEvent employeePaymentEvent, IEmployeePaymentEventFinancialLine employeePaymentEventFinancialLine)
        {
            var payLiabilityDetails = (IPayLiabilityDetails)GetNewPayLiabilityDetails();
            payLiabilityDetails.EmployeePaymentEventId = employeePaymentEvent.Id;
            payLiabilityDetails.EmployeePaymentEventLineId = employeePaymentEventFinancialLine.Id;
            // Writes into the Amount object that the new detail already holds rather than
            // assigning a new one. This relies on PayLiabilityDetails creating Amount itself,
            // since this method never sets it.
            payLiabilityDetails.Amount.Value = employeePaymentEventFinancialLine.Amount.Value;
            return payLiabilityDetails;
        }

        /// <summary>
        /// Shared by DuplicateItem and the overload above, so both produce the same concrete detail
        /// type.
        /// </summary>
        public ISAPIPayLiabilityDetails GetNewPayLiabilityDetails()
        {
            return new Entities.PayLiabilityDetails();
        }
    }
}
