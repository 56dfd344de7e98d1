using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for superannuation events raised by employee payments. New accrual lines are
    /// built from a payment event and the financial line they are costed to, so both must be
    /// supplied before calling GetNewLine.
    /// </summary>
    public interface IPaySuperannuationEventRepository : IRepository<ISAPIPaySuperannuationEvent>
    {
        /// <summary>
        /// Get a new superannuation accrual line for a given employeePaymentEvent
        /// </summary>
        /// <param name="employeePaymentEvent">The employee payment event</param>
        /// <param name="employeePaymentEventFinancialLine">The superannuation financial line to be costed to</param>
        /// <param name="superannuationFundId">The superannuation fund id</param>
        /// <returns>A new SavableSuperannuationAccrualEventLine instance.</returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="employeePaymentEvent"/> or
        /// <paramref name="employeePaymentEventFinancialLine"/> parameter cannot be <c>null</c>.</exception>
        /// <exception cref="System.ArgumentException">The <paramref name="employeePaymentEvent"/> parameter does not
        /// supply a valid ledger, payroll category and payroll category ledger. No superannuation expense account
        /// found.</exception>
        /// <exception cref="CardNoLongerEmployeeOrExpiredEmploymentException">The employee associated with 
        /// <paramref name="employeePaymentEvent"/> is no longer valid.</exception>
        ISAPIPaySuperannuationEventLine GetNewLine(
            IEmployeePaymentEvent employeePaymentEvent,
            ISAPIEmployeePaymentEventFinancialLine employeePaymentEventFinancialLine,
            int superannuationFundId);

        /// <summary>
        /// Returns true when any superannuation event points at the given employee payment event
        /// id. Check this before removing or changing that payment event, so no superannuation line
        /// is left pointing at a missing event.
        /// </summary>
        bool HasEventsReferenceEmployeePaymentEventId(IUnitOfWork ds, int employeePaymentEventId);
        /// <summary>
        /// Returns true when any superannuation event refers to the given superannuation fund id.
        /// Use it as a guard before deleting or retiring that fund.
        /// </summary>
        bool HasReferenceToSuperFund(IUnitOfWork uow, int superFundId);
    }
}
