/*
 * Creates employee payment events and the parts they hold: typed pay lines, payment allocations,
 * job allocations for financial lines, and pay run time allocations. Its nine line kinds match the
 * employee payment template factory's one for one, so each template line kind has an event
 * counterpart.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Entities;
    using Huxley.API.Entities.PayrollAU;
    using Huxley.API.ValueObjects;
    using Services.API.PayrollAU.Entities;
    using Services.API.ValueObjects;

    /// <summary>
    /// Entity Factory for ISAPIEmployeePaymentEvent
    /// </summary>
    public interface IEmployeePaymentEventFactory : IAggregateFactory<ISAPIEmployeePaymentEvent>
    {
        /// <summary>
        /// Built from a template, but the return type is IEmployeePaymentEvent, not the
        /// ISAPIEmployeePaymentEvent of the inherited parameterless GetNewItem.
        /// </summary>
        IEmployeePaymentEvent GetNewItem(IEmployeePaymentTemplate employeePaymentTemplate);

        ISAPIEmployeePaymentEventLine GetNewLine();

        ISAPIEmployeePaymentEventTaxLine GetNewTaxLine();

        ISAPIEmployeePaymentEventEntitlementLine GetNewEntitlementLine();

        ISAPIEmployeePaymentEventDeductionLine GetNewDeductionLine();

        ISAPIEmployeePaymentEventExpenseLine GetNewExpenseLine();

        ISAPIEmployeePaymentEventHourlyWagesLine GetNewHourlyWagesLine();

        ISAPIEmployeePaymentEventSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine();

        ISAPIEmployeePaymentEventSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine();

        ISAPIEmployeePaymentEventSuperannuationExpenseLine GetNewSuperannuationExpenseLine();

        ISAPIEmployeePaymentEventAllocation GetNewEmployeePaymentEventAllocation();

        /// <summary>
        /// Overload that sets amount, allocation type and banking details up front; the
        /// parameterless one above takes none.
        /// </summary>
        ISAPIEmployeePaymentEventAllocation GetNewEmployeePaymentEventAllocation(decimal amount,
                                                                                 AllocationType allocationType,
                                                                                 IBankingDetails bankingDetails);

        /// <summary>
        /// Unlike the template factory's job allocation, this one also records whether the amount
        /// is reimbursed.
        /// </summary>
        ISAPIEmployeePaymentEventFinancialLineJobAllocation GetNewEmployeePaymentEventLineJobAllocation(
            int jobId,
            decimal amount,
            bool isReimbursed);

        /// <summary>
        /// Both ids are nullable, so a caller can pass only the timesheet id or only the activity
        /// slip id.
        /// </summary>
        ISAPIPayRunTimeAllocationData GetNewPayRunTimeAllocationData(
            int? timesheetId,
            int? activitySlipId,
            decimal hoursPaid);
    }
}
