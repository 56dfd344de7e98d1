namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    using System.Collections.Generic;

    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

    /// <summary>
    /// Repository for PayLiabilityEvent
    /// </summary>
    public interface IPayLiabilityEventRepository : IRepository<ISAPIPayLiabilityEvent>
    {
	    /// <summary>
	    /// Gets the new deduction line.
	    /// </summary>
	    /// <param name="employeePaymentEvents">The employee payment events.</param>
	    /// <param name="deductionPayrollCategoryId">The deduction payroll category id.</param>
	    ISAPIPayLiabilityEventDeductionLine GetNewDeductionLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int deductionPayrollCategoryId);

	    /// <summary>
	    /// Gets the new expense line.
	    /// </summary>
	    /// <param name="employeePaymentEvents">The employee payment events.</param>
	    ISAPIPayLiabilityEventExpenseLine GetNewExpenseLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int expensePayrollCategoryId);

	    /// <summary>
	    /// Gets the new superannuation deduction after tax line.
	    /// </summary>
	    /// <param name="employeePaymentEvents">The employee payment events.</param>
	    ISAPIPayLiabilityEventSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId);

	    /// <summary>
	    /// Gets the new superannuation deduction before tax line.
	    /// </summary>
	    /// <param name="employeePaymentEvents">The employee payment events.</param>
	    ISAPIPayLiabilityEventSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId);

	    /// <summary>
	    /// Gets the new superannuation expense line.
	    /// </summary>
	    /// <param name="employeePaymentEvents">The employee payment events.</param>
	    ISAPIPayLiabilityEventSuperannuationExpenseLine GetNewSuperannuationExpenseLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId);

	    /// <summary>
	    /// Gets the new tax line.
	    /// </summary>
	    /// <param name="employeePaymentEvents">The employee payment events.</param>
	    /// <param name="taxPayrollCategoryId">The tax payroll category id.</param>
	    ISAPIPayLiabilityEventTaxLine GetNewTaxLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int taxPayrollCategoryId);

	    /// <summary>
	    /// Determines whether [is duplicate cheque exists] [the specified uow].
	    /// </summary>
	    /// <param name="uow">The uow.</param>
	    /// <param name="eventToValidate">The event to validate.</param>
	    bool IsDuplicateChequeExists(IUnitOfWork uow, ISAPIBaseTransferEvent eventToValidate);

	    /// <summary>
	    /// Determines whether [has events reference employee payment event id] [the specified uow].
	    /// </summary>
	    /// <param name="uow">The uow.</param>
	    /// <param name="employeePaymentEventId">The employee payment event id.</param>
	    /// <returns>
	    ///   <c>true</c> if [has events reference employee payment event id] [the specified uow]; otherwise, <c>false</c>.
	    /// </returns>
	    bool HasEventsReferenceEmployeePaymentEventId(IUnitOfWork uow, int employeePaymentEventId);

	    /// <summary>
	    /// Removes the reversal reference to event.
	    /// </summary>
	    /// <param name="uow">The uow.</param>
	    /// <param name="eventId">The event id.</param>
	    void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId);
    }
}
