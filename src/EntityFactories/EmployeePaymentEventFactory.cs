/*
 * Builds payroll payment event entities and their parts, mostly by converting an employee payment
 * template into a new event. The static constructor pairs each event interface with its concrete
 * entity class in the base aggregate factory. GetNewItem(template) creates an empty event through
 * the base factory and copies the header fields and time allocation data. It then converts each
 * kind of template line in turn: ConvertTemplateLines picks the template lines of one type and
 * maps each through the matching private GetNewLine overload. Each overload starts from a public
 * GetNewXxxLine creator and copies the line's job allocations. Further members build banking
 * allocations and duplicate events, resetting the allocated amount on the copy.
 */
using System;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class EmployeePaymentEventFactory : AggregateFactory<ISAPIEmployeePaymentEvent, Entities.EmployeePaymentEvent>, IEmployeePaymentEventFactory
    {
        /// <summary>
        /// The profile is only handed to the base factory; this class keeps no instance state of
        /// its own, so one instance can build any number of events.
        /// </summary>
        public EmployeePaymentEventFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// A static constructor runs once, before the type is first used, so these
        /// interface-to-entity pairs are registered before any instance creates or duplicates an
        /// item. Adding a new line kind needs a pair here, a creator method, a GetNewLine overload
        /// and a ConvertTemplateLines call.
        /// </summary>
        static EmployeePaymentEventFactory()
        {
            RegisterType(typeof(IEmployeePaymentEvent), typeof(Entities.EmployeePaymentEvent));            
            RegisterType(typeof(IEmployeePaymentEventLine), typeof(Entities.EmployeePaymentEventLine));
            RegisterType(typeof(IEmployeePaymentEventTaxLine), typeof(Entities.EmployeePaymentEventTaxLine));
            RegisterType(typeof(IEmployeePaymentEventEntitlementLine), typeof(Entities.EmployeePaymentEventEntitlementLine));
            RegisterType(typeof(IEmployeePaymentEventDeductionLine), typeof(Entities.EmployeePaymentEventDeductionLine));
            RegisterType(typeof(IEmployeePaymentEventExpenseLine), typeof(Entities.EmployeePaymentEventExpenseLine));
            RegisterType(typeof(IEmployeePaymentEventHourlyWagesLine), typeof(Entities.EmployeePaymentEventHourlyWagesLine));
            RegisterType(typeof(IEmployeePaymentEventSuperannuationDeductionAfterTaxLine), typeof(Entities.EmployeePaymentEventSuperannuationDeductionAfterTaxLine));
            RegisterType(typeof(IEmployeePaymentEventSuperannuationDeductionBeforeTaxLine), typeof(Entities.EmployeePaymentEventSuperannuationDeductionBeforeTaxLine));
            RegisterType(typeof(IEmployeePaymentEventSuperannuationExpenseLine), typeof(Entities.EmployeePaymentEventSuperannuationExpenseLine));            
            RegisterType(typeof(IEmployeePaymentEventAllocation), typeof(Entities.EmployeePaymentEventAllocation));
        }
        #region Factory methods
        /// <summary>
        /// Creates an empty event through the base factory's parameterless GetNewItem, fills its
        /// header from the template, then appends converted lines kind by kind; the template itself
        /// is only read.
        /// </summary>
        public IEmployeePaymentEvent GetNewItem(IEmployeePaymentTemplate paymentTemplate)
        {
            ISAPIEmployeePaymentEvent result = GetNewItem();
            // The event starts with no account; no account value is taken from the template.
            result.AccountId = null;
            // The template's transaction number becomes the event id, and the employee id becomes
            // the card id.
            result.EventId = paymentTemplate.TransactionNumber;
            result.CardId = paymentTemplate.EmployeeId;
            result.CategoryId = paymentTemplate.CategoryId;
            result.Memo = paymentTemplate.Memo;
            result.PaymentMethod = paymentTemplate.PaymentMethod;
            result.ChequeAlreadyPrinted = paymentTemplate.ChequeAlreadyPrinted;
            result.DeliveryIntention = paymentTemplate.DeliveryStatus;
            result.Address = paymentTemplate.Address;
            result.EtpReason = paymentTemplate.EtpReason;

            // Each entry is added to the new event's own collection. The entries themselves are
            // the template's objects and are not rebuilt.
            foreach (var timeAllocationData in paymentTemplate.TimeAllocationData)
            {
                result.TimeAllocationData.Add(timeAllocationData);
            }

            // The order of these calls fixes the order of the event's lines: all plain lines
            // first, then tax, expense, deduction, entitlement, hourly wages and the three
            // superannuation kinds, whatever order the template held them in. The method group
            // GetNewLine resolves to the private overload whose parameter is the template line
            // type; the public parameterless GetNewLine cannot match the Func.
            ConvertTemplateLines<IEmployeePaymentEventLine, IEmployeePaymentTemplateLine>(
                paymentTemplate,
                result,
                GetNewLine);

            ConvertTemplateLines<IEmployeePaymentEventTaxLine, IEmployeePaymentTemplateTaxLine>(
                paymentTemplate,
                result,
                GetNewLine);

            ConvertTemplateLines<IEmployeePaymentEventExpenseLine, IEmployeePaymentTemplateExpenseLine>(
                paymentTemplate,
                result,
                GetNewLine);

            ConvertTemplateLines<IEmployeePaymentEventDeductionLine, IEmployeePaymentTemplateDeductionLine>(
                paymentTemplate,
                result,
                GetNewLine);

            // Entitlement lines go through an overload that copies hours, dates and category only,
            // with no account, amount or job allocations.
            ConvertTemplateLines<IEmployeePaymentEventEntitlementLine, IEmployeePaymentTemplateEntitlementLine>(
                paymentTemplate,
                result,
                GetNewLine);

            ConvertTemplateLines<IEmployeePaymentEventHourlyWagesLine, IEmployeePaymentTemplateHourlyWagesLine>(
                paymentTemplate,
                result,
                GetNewLine);

            ConvertTemplateLines<IEmployeePaymentEventSuperannuationDeductionAfterTaxLine, IEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine>(
                paymentTemplate,
                result,
                GetNewLine);

            ConvertTemplateLines<IEmployeePaymentEventSuperannuationDeductionBeforeTaxLine, IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine>(
                paymentTemplate,
                result,
                GetNewLine);

            ConvertTemplateLines<IEmployeePaymentEventSuperannuationExpenseLine, IEmployeePaymentTemplateSuperannuationExpenseLine>(
                paymentTemplate,
                result,
                GetNewLine);

            return result;
        }

        /// <summary>
        /// Generic over the event and template line types, so one method serves every line kind.
        /// The constraints keep both sides within the line hierarchies, and the caller's choice of
        /// map overload decides which fields are copied.
        /// </summary>
        private static void ConvertTemplateLines<TEventLineType, TEventTemplateLineType>(
            IEmployeePaymentTemplate template,
            IEmployeePaymentEvent paymentEvent,
            Func<TEventTemplateLineType, TEventLineType> map)
            where TEventLineType : IEmployeePaymentEventLineBase
            where TEventTemplateLineType : IEmployeePaymentTemplateLineBase
        {
            // OfType filters by the runtime type of each template line, so lines of other kinds
            // are skipped here and picked up by another call. Each match is mapped and appended to
            // the end of the event's Lines. An empty template adds nothing.
            template.Lines.OfType<TEventTemplateLineType>().ForEach(t => paymentEvent.Lines.Add(map(t)));
        }

        /// <summary>
        /// Bare creators for each line entity, returning an empty instance. The template
        /// conversions below and outside callers fill in the fields.
        /// </summary>
        public ISAPIEmployeePaymentEventLine GetNewLine()
        {
            return new Entities.EmployeePaymentEventLine();
        }

        public ISAPIEmployeePaymentEventTaxLine GetNewTaxLine()
        {
            return new Entities.EmployeePaymentEventTaxLine();
        }

        public ISAPIEmployeePaymentEventEntitlementLine GetNewEntitlementLine()
        {
            return new Entities.EmployeePaymentEventEntitlementLine();
        }

        public ISAPIEmployeePaymentEventDeductionLine GetNewDeductionLine()
        {
            return new Entities.EmployeePaymentEventDeductionLine();
        }

        public ISAPIEmployeePaymentEventExpenseLine GetNewExpenseLine()
        {
            return new Entities.EmployeePaymentEventExpenseLine();
        }

        public ISAPIEmployeePaymentEventHourlyWagesLine GetNewHourlyWagesLine()
        {
            return new Entities.EmployeePaymentEventHourlyWagesLine();
        }

        public ISAPIEmployeePaymentEventSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine()
        {
            return new Entities.EmployeePaymentEventSuperannuationDeductionAfterTaxLine();
        }

        public ISAPIEmployeePaymentEventSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine()
        {
            return new Entities.EmployeePaymentEventSuperannuationDeductionBeforeTaxLine();
        }

        public ISAPIEmployeePaymentEventSuperannuationExpenseLine GetNewSuperannuationExpenseLine()
        {
            return new Entities.EmployeePaymentEventSuperannuationExpenseLine();
        }

        /// <summary>
        /// Wraps the job id, amount and reimbursed flag in a value object; the conversion at the
        /// bottom of the file always passes false for the flag.
        /// </summary>
        public ISAPIEmployeePaymentEventFinancialLineJobAllocation GetNewEmployeePaymentEventLineJobAllocation(int jobId, decimal amount, bool isReimbursed)
        {
            return new ValueObjects.EmployeePaymentEventFinancialLineJobAllocationVO(jobId,amount,isReimbursed);
        }

        /// <summary>
        /// Either id may be null, and both are passed through as given together with the hours
        /// paid.
        /// </summary>
        public ISAPIPayRunTimeAllocationData GetNewPayRunTimeAllocationData(int? timesheetId, int? activitySlipId, decimal hoursPaid)
        {
            return new ValueObjects.PayRunTimeAllocationDataVO(timesheetId, activitySlipId, hoursPaid);
        }

        public ISAPIEmployeePaymentEventAllocation GetNewEmployeePaymentEventAllocation()
        {
            // A fresh BankingDetails is attached so callers, including the overload below, can set
            // its fields directly without creating it first.
            return new Entities.EmployeePaymentEventAllocation { BankingDetails = new Entities.BankingDetails() };
        }

        /// <summary>
        /// Builds on the parameterless overload, so the result starts with its own BankingDetails,
        /// then sets the amount and type and copies the banking fields in.
        /// </summary>
        public ISAPIEmployeePaymentEventAllocation GetNewEmployeePaymentEventAllocation(decimal amount, AllocationType allocationType,
                                                                                        IBankingDetails bankingDetails)
        {
            ISAPIEmployeePaymentEventAllocation result = GetNewEmployeePaymentEventAllocation();
            result.AllocationAmount = amount;
            result.AllocationType = allocationType;

            // On this path BankingDetails was just created, so the check passes and the copy
            // always runs. The bankingDetails argument must be non-null because its fields are
            // read.
            if (result.BankingDetails != null)
            {
                AddBankingDetails(result, bankingDetails);
            }
            return result;
        }

        /// <summary>
        /// Copies seven fields one by one into the allocation's own BankingDetails object. The
        /// passed object itself is not stored on the allocation.
        /// </summary>
        private void AddBankingDetails(ISAPIEmployeePaymentEventAllocation employeePaymentEventAllocation, IBankingDetails bankingDetails)
        {
            employeePaymentEventAllocation.BankingDetails.ABAAccountNumber = bankingDetails.ABAAccountNumber;
            employeePaymentEventAllocation.BankingDetails.AccountName = bankingDetails.AccountName;
            employeePaymentEventAllocation.BankingDetails.AccountNumber = bankingDetails.AccountNumber;
            employeePaymentEventAllocation.BankingDetails.BankNumber = bankingDetails.BankNumber;
            employeePaymentEventAllocation.BankingDetails.Detail1 = bankingDetails.Detail1;
            employeePaymentEventAllocation.BankingDetails.Detail2 = bankingDetails.Detail2;
            employeePaymentEventAllocation.BankingDetails.Detail3 = bankingDetails.Detail3;
        }

        /// <summary>
        /// Template-to-event conversion for plain lines: copies the account, amount value and
        /// payroll category, then the job allocations.
        /// </summary>
        private IEmployeePaymentEventLine GetNewLine(IEmployeePaymentTemplateLine templateLine)
        {
            ISAPIEmployeePaymentEventLine result = GetNewLine();
            result.AccountId = templateLine.AccountId;
            // Sets Value on the new line's own Amount instead of assigning the template's Amount
            // object, so the two lines do not share it. The freshly created entity must already
            // carry an Amount.
            result.Amount.Value = templateLine.Amount.Value;
            result.PayrollCategoryId = templateLine.PayrollCategoryId;
            ConvertTemplateLineJobAllocationToEventLineJobAllocation(templateLine.JobAllocationList, result.JobAllocationList);
            return result;
        }

        /// <summary>
        /// The three superannuation overloads follow the plain-line pattern but each copies its own
        /// kind-specific payroll category id.
        /// </summary>
        private IEmployeePaymentEventSuperannuationDeductionAfterTaxLine GetNewLine(IEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine templateLine)
        {
            ISAPIEmployeePaymentEventSuperannuationDeductionAfterTaxLine result = GetNewSuperannuationDeductionAfterTaxLine();
            result.AccountId = templateLine.AccountId;
            result.Amount.Value = templateLine.Amount.Value;
            result.SuperannuationDeductionAfterTaxPayrollCategoryId = templateLine.SuperannuationDeductionAfterTaxPayrollCategoryId;
            ConvertTemplateLineJobAllocationToEventLineJobAllocation(templateLine.JobAllocationList, result.JobAllocationList);
            return result;
        }

        private IEmployeePaymentEventSuperannuationDeductionBeforeTaxLine GetNewLine(IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine templateLine)
        {
            ISAPIEmployeePaymentEventSuperannuationDeductionBeforeTaxLine result = GetNewSuperannuationDeductionBeforeTaxLine();
            result.AccountId = templateLine.AccountId;
            result.Amount.Value = templateLine.Amount.Value;
            result.SuperannuationDeductionBeforeTaxPayrollCategoryId = templateLine.SuperannuationDeductionBeforeTaxPayrollCategoryId;
            ConvertTemplateLineJobAllocationToEventLineJobAllocation(templateLine.JobAllocationList, result.JobAllocationList);
            return result;
        }

        /// <summary>
        /// The superannuation expense line also carries a separate ExpenseAccountId next to
        /// AccountId, and both are copied.
        /// </summary>
        private IEmployeePaymentEventSuperannuationExpenseLine GetNewLine(IEmployeePaymentTemplateSuperannuationExpenseLine templateLine)
        {
            ISAPIEmployeePaymentEventSuperannuationExpenseLine result = GetNewSuperannuationExpenseLine();
            result.AccountId = templateLine.AccountId;
            result.Amount.Value = templateLine.Amount.Value;
            result.ExpenseAccountId = templateLine.ExpenseAccountId;
            result.SuperannuationExpensePayrollCategoryId = templateLine.SuperannuationExpensePayrollCategoryId;
            ConvertTemplateLineJobAllocationToEventLineJobAllocation(templateLine.JobAllocationList, result.JobAllocationList);
            return result;
        }

        /// <summary>
        /// Tax lines copy the tax payroll category in place of the generic one.
        /// </summary>
        private IEmployeePaymentEventTaxLine GetNewLine(IEmployeePaymentTemplateTaxLine templateLine)
        {
            ISAPIEmployeePaymentEventTaxLine result = GetNewTaxLine();
            result.AccountId = templateLine.AccountId;
            result.Amount.Value = templateLine.Amount.Value;
            result.TaxPayrollCategoryId = templateLine.TaxPayrollCategoryId;
            ConvertTemplateLineJobAllocationToEventLineJobAllocation(templateLine.JobAllocationList, result.JobAllocationList);
            return result;
        }

        /// <summary>
        /// Expense lines copy both the expense payroll category and the expense account.
        /// </summary>
        private IEmployeePaymentEventExpenseLine GetNewLine(IEmployeePaymentTemplateExpenseLine templateLine)
        {
            ISAPIEmployeePaymentEventExpenseLine result = GetNewExpenseLine();
            result.AccountId = templateLine.AccountId;
            result.Amount.Value = templateLine.Amount.Value;
            result.ExpensePayrollCategoryId = templateLine.ExpensePayrollCategoryId;
            result.ExpenseAccountId = templateLine.ExpenseAccountId;
            ConvertTemplateLineJobAllocationToEventLineJobAllocation(templateLine.JobAllocationList, result.JobAllocationList);
            return result;
        }

        /// <summary>
        /// Deduction lines copy the deduction payroll category along with the account, amount and
        /// job allocations.
        /// </summary>
        private IEmployeePaymentEventDeductionLine GetNewLine(IEmployeePaymentTemplateDeductionLine templateLine)
        {
            ISAPIEmployeePaymentEventDeductionLine result = GetNewDeductionLine();
            result.AccountId = templateLine.AccountId;
            result.Amount.Value = templateLine.Amount.Value;
            result.DeductionPayrollCategoryId = templateLine.DeductionPayrollCategoryId;
            ConvertTemplateLineJobAllocationToEventLineJobAllocation(templateLine.JobAllocationList, result.JobAllocationList);

            return result;
        }

        /// <summary>
        /// Only hours, the start and end dates and the entitlement category are copied. This line
        /// kind has no account, amount or job allocations here.
        /// </summary>
        private IEmployeePaymentEventEntitlementLine GetNewLine(IEmployeePaymentTemplateEntitlementLine templateLine)
        {
            ISAPIEmployeePaymentEventEntitlementLine result = GetNewEntitlementLine();
            result.Hours = templateLine.Hours;
            result.StartDate = templateLine.StartDate;
            result.EndDate = templateLine.EndDate;
            result.EntitlementPayrollCategoryId = templateLine.EntitlementPayrollCategoryId;
            return result;
        }

        /// <summary>
        /// Hourly wages lines carry the most fields: an amount plus hours and a date range, both an
        /// hourly wages and an entitlement category id, and notes.
        /// </summary>
        private IEmployeePaymentEventHourlyWagesLine GetNewLine(IEmployeePaymentTemplateHourlyWagesLine templateLine)
        {
            ISAPIEmployeePaymentEventHourlyWagesLine result = GetNewHourlyWagesLine();
            result.AccountId = templateLine.AccountId;
            result.Amount.Value = templateLine.Amount.Value;
            result.Hours = templateLine.Hours;
            result.StartDate = templateLine.StartDate;
            result.EndDate = templateLine.EndDate;
            result.HourlyWagesPayrollCategoryId = templateLine.HourlyWagesPayrollCategoryId;
            result.EntitlementPayrollCategoryId = templateLine.EntitlementPayrollCategoryId;
            result.Notes = templateLine.Notes;
            ConvertTemplateLineJobAllocationToEventLineJobAllocation(templateLine.JobAllocationList, result.JobAllocationList);
            return result;
        }        
        #endregion

        /// <summary>
        /// Lets the event copy itself, then clears values that must not carry over from the
        /// original before returning the copy.
        /// </summary>
        public override ISAPIEmployeePaymentEvent DuplicateItem(ISAPIEmployeePaymentEvent original)
        {
            ISAPIEmployeePaymentEvent duplicateEvent = original.DuplicateItem();
            ResetCachedProperties(duplicateEvent);
            return duplicateEvent;
        }

        private void ResetCachedProperties(ISAPIEmployeePaymentEvent duplicateEvent)
        {
            // The allocated total is reset rather than inherited. For example, an original with
            // 500.00 allocated yields a duplicate showing 0.
            duplicateEvent.AllocatedAmount.Value = decimal.Zero;
        }

        /// <summary>
        /// Each template allocation becomes a new value object with the same job id and amount
        /// value, and the reimbursed flag always false. For example, job 12 with 150.00 becomes
        /// (12, 150.00, false). Entries already in the event list are kept, and an empty template
        /// list adds nothing.
        /// </summary>
        private void ConvertTemplateLineJobAllocationToEventLineJobAllocation(IList<IEmployeePaymentTemplateFinancialLineJobAllocation> templateJobList, IList<IEmployeePaymentEventFinancialLineJobAllocation> eventJobList)
        {
            foreach (var templateJobAllocation in templateJobList)
                eventJobList.Add(GetNewEmployeePaymentEventLineJobAllocation(templateJobAllocation.JobId, templateJobAllocation.Amount.Value,false));
        }
    }
}
