using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class PayLiabilityEventRepository : Repository<ISAPIPayLiabilityEvent>, IPayLiabilityEventRepository
    {
        /// <summary>
        /// Fetched once at construction; every line builder below delegates to it.
        /// </summary>
        private readonly IPayLiabilityEventFactory _factory;

        internal PayLiabilityEventRepository(IProductProfile productProfile)
            : base(productProfile)
        {
            _factory = (IPayLiabilityEventFactory) GetFactory();
        }

        /// <summary>
        /// Creates a new pay liability event deduction line instance.
        /// </summary>
        /// <param name="employeePaymentEvents">A collection of employee payment events to be associated with the new pay liability event deduction line.</param>
        /// <param name="deductionPayrollCategoryId">The identifier of the corresponding deduction payroll category.</param>
        public ISAPIPayLiabilityEventDeductionLine GetNewDeductionLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int deductionPayrollCategoryId)
        {
            // Each line builder only creates the line from the payment events and category; none
            // adds it to a unit of work.
            return _factory.GetNewDeductionLine(employeePaymentEvents, deductionPayrollCategoryId);
        }

        /// <summary>
        /// Creates a new pay liability event expense line instance.
        /// </summary>
        /// <param name="employeePaymentEvents">A collection of employee payment events to be associated with the new pay liability event expense line.</param>
        /// <param name="expensePayrollCategoryId">The identifier of the corresponding expense payroll category.</param>
        public ISAPIPayLiabilityEventExpenseLine GetNewExpenseLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int expensePayrollCategoryId)
        {
            return _factory.GetNewExpenseLine(employeePaymentEvents, expensePayrollCategoryId);
        }

        /// <summary>
        /// Creates a new pay liability event super deduction after tax line instance.
        /// </summary>
        /// <param name="employeePaymentEvents">A collection of employee payment events to be associated with the new pay liability event super deduction after tax line.</param>
        /// <param name="superannuationPayrollCategoryId">The identifier of the corresponding superannuation payroll category.</param>
        /// <param name="cardId">The identifier of the card.</param>
        public ISAPIPayLiabilityEventSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId)
        {
            // The card identifier is passed alongside the superannuation category for after-tax
            // deduction lines.
            return _factory.GetNewSuperannuationDeductionAfterTaxLine(employeePaymentEvents, superannuationPayrollCategoryId, cardId);
        }

        /// <summary>
        /// Creates a new pay liability event super deduction before tax line instance.
        /// </summary>
        /// <param name="employeePaymentEvents">A collection of employee payment events to be associated with the new pay liability event super deduction before tax line.</param>
        /// <param name="superannuationPayrollCategoryId">The identifier of the corresponding superannuation payroll category.</param>
        /// <param name="cardId">The identifier of the card.</param>
        public ISAPIPayLiabilityEventSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId)
        {
            // Takes the same inputs as the after-tax variant but builds the before-tax line type.
            return _factory.GetNewSuperannuationDeductionBeforeTaxLine(employeePaymentEvents, superannuationPayrollCategoryId, cardId);
        }

        /// <summary>
        /// Creates a new pay liability event super expense line instance.
        /// </summary>
        /// <param name="employeePaymentEvents">A collection of employee payment events to be associated with the new pay liability event super expense line.</param>
        /// <param name="superannuationPayrollCategoryId">The identifier of the corresponding superannuation payroll category.</param>
        /// <param name="cardId">The identifier of the card.</param>
        public ISAPIPayLiabilityEventSuperannuationExpenseLine GetNewSuperannuationExpenseLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId)
        {
            return _factory.GetNewSuperannuationExpenseLine(employeePaymentEvents, superannuationPayrollCategoryId, cardId);
        }

        /// <summary>
        /// Creates a new pay liability event tax line instance.
        /// </summary>
        /// <param name="employeePaymentEvents">A collection of employee payment events to be associated with the new pay liability event tax line.</param>
        /// <param name="taxPayrollCategoryId">The identifier of the corresponding tax payroll category.</param>
        public ISAPIPayLiabilityEventTaxLine GetNewTaxLine(IEnumerable<IEmployeePaymentEvent> employeePaymentEvents, int taxPayrollCategoryId)
        {
            return _factory.GetNewTaxLine(employeePaymentEvents, taxPayrollCategoryId);
        }

        /// <summary>
        /// Determines if a given pay liability event contains duplicated cheque.
        /// </summary>
        /// <param name="eventToValidate">The pay liability event to be validated.</param>
        public bool IsDuplicateChequeExists(IUnitOfWork uow, ISAPIBaseTransferEvent eventToValidate)
        {
            // The check is done by the manager for this unit of work, so it sees that unit of
            // work's data.
            return ((IPayLiabilityEventManager)GetManager(uow)).IsDuplicateChequeExists(eventToValidate);
        }

        /// <summary>
        /// True while any stored liability detail points at the payment event; only saved rows are
        /// checked.
        /// </summary>
        public bool HasEventsReferenceEmployeePaymentEventId(IUnitOfWork uow, int employeePaymentEventId)
        {
            return uow.GetTable<PayLiabilityDetails>().Any(pld => pld.EmployeePaymentEventId == employeePaymentEventId);
        }

        /// <summary>
        /// Clears ReversalBusinessEventId on every event that names eventId as its reversal, in one
        /// set-based update. Rows already loaded in memory are not changed by this.
        /// </summary>
        public void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId)
        {
            // Null is written so the events no longer refer to the given event; this matters
            // before that event is removed.
            uow.UpdateSet<BusinessEvent, PayLiabilityEvent>(x => x.ReversalBusinessEventId == eventId, new ColumnAssignment<PayLiabilityEvent, int?>(x => x.ReversalBusinessEventId, null, uow.Connection));
        }
    }
}
