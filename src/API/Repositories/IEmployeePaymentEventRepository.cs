namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using VALNEVIK.Huxley.Services.API.ValueObjects;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This is a special kind of entity repository that doesn't use the entity_EntityCode naming convention
    /// </summary>
    public interface IEmployeePaymentEventRepository : IRepository<ISAPIEmployeePaymentEvent>, IQueryableRepository<ISAPIEmployeePaymentEvent>
    {
        /// <summary>
        /// Starts a new pay event from an employee's pay template.
        /// </summary>
        IEmployeePaymentEvent GetNewItem(IEmployeePaymentTemplate employeePaymentTemplate);

        ISAPIEmployeePaymentEventLine GetNewLine();

        /// <summary>
        /// True when any pay event is stored in the session.
        /// </summary>
        bool HasEvents(IDataSession ds);

        /// <summary>
        /// The employee is given by its card id.
        /// </summary>
        bool HasReferenceToEmployee(IDataSession ds, int cardId);

        /// <summary>
        /// Unlike the other reference checks here, this one takes a unit of work instead of a data
        /// session.
        /// </summary>
        bool HasReferenceToCategoryId(IUnitOfWork session, int categoryId);

        bool HasReferenceToJob(IDataSession ds, int jobId);

        bool HasReferenceToDeductionPayrollCategory(IDataSession ds, int deductionPayrollCategoryId);

        bool HasReferenceToEntitlementPayrollCategory(IDataSession ds, int entitlementPayrollCategoryId);

        bool HasReferenceToExpensePayrollCategory(IDataSession session, int expensePayrollCategoryId);

        bool HasReferenceToHourlyPayrollCategory(IDataSession session, int hourlyPayrollCategoryId);

        bool HasReferenceToSalaryPayrollCategory(IDataSession session, int salaryPayrollCategoryId);

        bool HasReferenceToSuperannuationPayrollCategory(IDataSession session, int superannuationPayrollCategoryId);

        bool HasReferenceToTimeSheetEntry(IDataSession session, int timeSheetEntryId);

        /// <summary>
        /// Counts the pays recorded for one employee, given by card id, in the month that contains
        /// the date.
        /// </summary>
        int NumberOfRecordedPaysThisMonth(IUnitOfWork uow, DateTime date, int cardId);

        /// <summary>
        /// Checks whether another event already uses the cheque number of the given transfer event.
        /// </summary>
        bool IsDuplicateChequeExists(IUnitOfWork uow, ISAPIBaseTransferEvent eventToValidate);

        /// <summary>
        /// Checks if the employee payment with the provided cheque number exists
        /// </summary>
        /// <param name="uow">Database context</param>
        /// <param name="eventId">Reference to Employee Payment Event</param>
        /// <param name="recordId">Reference to Employee</param>
        /// <param name="accountId">Reference to Bank account</param>
        /// <returns>True if the employee payment with the provided cheque number exists</returns>
        bool HasReferenceToChequeNumber(IUnitOfWork uow, string eventId, int recordId, int accountId);

        /// <summary>
        /// Returns every pay event that holds a reference to the given job.
        /// </summary>
        IEnumerable<ISAPIEmployeePaymentEvent> GetEmployeePaymentByJobId(IDataSession session, int jobId);

        /// <summary>
        /// Each line factory below returns a new, unsaved line of one kind for a pay event.
        /// </summary>
        ISAPIEmployeePaymentEventTaxLine GetNewTaxLine();

        ISAPIEmployeePaymentEventEntitlementLine GetNewEntitlementLine();

        ISAPIEmployeePaymentEventDeductionLine GetNewDeductionLine();

        ISAPIEmployeePaymentEventExpenseLine GetNewExpenseLine();

        ISAPIEmployeePaymentEventHourlyWagesLine GetNewHourlyWagesLine();

        ISAPIEmployeePaymentEventSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine();

        ISAPIEmployeePaymentEventSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine();

        ISAPIEmployeePaymentEventSuperannuationExpenseLine GetNewSuperannuationExpenseLine();

        /// <summary>
        /// Creates an empty allocation of the pay.
        /// </summary>
        ISAPIEmployeePaymentEventAllocation GetNewEmployeePaymentEventAllocation();

        /// <summary>
        /// Creates an allocation of the pay with its amount, allocation type and banking details
        /// already set.
        /// </summary>
        ISAPIEmployeePaymentEventAllocation GetNewEmployeePaymentEventAllocation(decimal amount, AllocationType allocationType, IBankingDetails bankingDetails);

        /// <summary>
        /// Creates a new allocation of an amount on a financial line to one job.
        /// </summary>
        ISAPIEmployeePaymentEventFinancialLineJobAllocation GetNewEmployeePaymentEventLineJobAllocation(int jobId, decimal amount);

        /// <summary>
        /// Both source ids are nullable, so time may be paid from a timesheet, from an activity
        /// slip, or from neither.
        /// </summary>
        ISAPIPayRunTimeAllocationData GetNewPayRunTimeAllocationData(int? timesheetId, int? activitySlipId, decimal hoursPaid);

        /// <summary>
        /// Update the paymentEvents for both a BAS report and a Super Fund report.
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="eventIds"></param>
        /// <param name="documentActionPerformed"></param>
        void UpdateDocumentActionPerformed(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed);

        /// <summary>
        /// Moves expense line amounts from one job to another
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="eventId"></param>
        /// <param name="lineId"></param>
        /// <param name="jobId"></param>
        void ReimburseExpenses(IUnitOfWork uow, int eventId, int lineId, int jobId);

        /// <summary>
        /// Moves expense line allocation amounts back to their original job.
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="eventId"></param>
        /// <param name="lineId"></param>
        /// <param name="jobId"></param>
        void UnReimburseExpenses(IUnitOfWork uow, int eventId, int lineId, int jobId);

        /// <summary>
        /// Removes any reference to a reversed event when the original event is reversed.
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="eventId"></param>
        void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId);

        /// <summary>
        /// Removes the related pay event of the invoice that
        /// was created by deleting timesheet entries.
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="eventId"></param>
        void RemoveAssociatedPayEvent(IUnitOfWork uow, int eventId);

        /// <summary>
        /// Removes the payment event reference in employee payment event line allocation in time sheet entry.
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="eventId"></param>
        void RemoveTimeSheetEntryTransactionReferenceToEvent(IUnitOfWork uow, int eventId);
        
        /// <summary>
        /// Removes the payment event reference in employee payment event line allocation in Activity Slip.
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="eventId"></param>
        void RemoveActivitySlipTransactionReferenceToEvent(IUnitOfWork uow, int eventId);
        
        /// <summary>
        /// Removes the reference to an employee payment event time allocation that was used for reversing an employee payment event.
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="eventId"></param>
        void RemoveEmployeePaymentEventTimeAllocationForReversal(IUnitOfWork uow, int eventId);        
    }
}
