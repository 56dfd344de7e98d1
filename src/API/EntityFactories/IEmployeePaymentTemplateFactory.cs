namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Entities;
    using Huxley.API.ValueObjects;
    using Services.API.PayrollAU.Entities;
    using Services.API.ValueObjects;

    /// <summary>
    /// Entity Factory for ISAPIEmployeePaymentTemplate
    /// </summary>
    public interface IEmployeePaymentTemplateFactory : IAggregateFactory<ISAPIEmployeePaymentTemplate>
    {
        /// <summary>
        /// Builds a new payment template from the given payroll details.
        /// </summary>
        ISAPIEmployeePaymentTemplate GetNewItem(IEmployeePayrollDetails employeePayrollDetails);

        /// <summary>
        /// Each of these returns a new template line of the kind its name shows.
        /// </summary>
        ISAPIEmployeePaymentTemplateLine GetNewLine();

        ISAPIEmployeePaymentTemplateTaxLine GetNewTaxLine();

        ISAPIEmployeePaymentTemplateEntitlementLine GetNewEntitlementLine();

        ISAPIEmployeePaymentTemplateDeductionLine GetNewDeductionLine();

        ISAPIEmployeePaymentTemplateExpenseLine GetNewExpenseLine();

        ISAPIEmployeePaymentTemplateHourlyWagesLine GetNewHourlyWagesLine();

        ISAPIEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine
            GetNewSuperannuationDeductionAfterTaxLine();

        ISAPIEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine
            GetNewSuperannuationDeductionBeforeTaxLine();

        ISAPIEmployeePaymentTemplateSuperannuationExpenseLine GetNewSuperannuationExpenseLine();

        /// <summary>
        /// Gets a new template allocation that is blank, to be filled in by the caller.
        /// </summary>
        ISAPIEmployeePaymentTemplateAllocation GetNewEmployeePaymentTemplateAllocation();

        /// <summary>
        /// Gets a new template allocation that pays the given amount to the given bank details.
        /// </summary>
        ISAPIEmployeePaymentTemplateAllocation GetNewEmployeePaymentTemplateAllocation(decimal amount,
                                                                                       AllocationType
                                                                                           allocationType,
                                                                                       IBankingDetails
                                                                                           bankingDetails);

        /// <summary>
        /// Gets a new line that gives part of a template line to a job. Unlike the pay event
        /// version it has no reimbursed flag.
        /// </summary>
        ISAPIEmployeePaymentTemplateFinancialLineJobAllocation GetNewEmployeePaymentTemplateLineJobAllocation(
            int jobId,
            decimal amount);

        /// <summary>
        /// Gets a new pay run time allocation data.
        /// You need to provide ID of the timesheet that the payment applies to, or ActivitySlip. Defaults to timesheet if you provide both.
        /// </summary>
        /// <param name="timesheetId">The timesheet id.</param>
        /// <param name="activitySlipId">The activity slip id.</param>
        /// <param name="hoursPaid">The hours paid.</param>
        /// <returns>A new instance of ISAPIPayRunTimeAllocationData</returns>
        ISAPIPayRunTimeAllocationData GetNewPayRunTimeAllocationData(
            int? timesheetId,
            int? activitySlipId,
            decimal hoursPaid);
    }
}
