using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for payment summary sessions. A session is looked up either by payroll year
    /// together with an electronic reporting specification id, or as the latest one, and every
    /// lookup needs a unit of work.
    /// </summary>
    public interface IPaymentSummarySessionRepository : IRepository<ISAPIPaymentSummarySession>
    {
        /// <summary>
        /// Gets the payment summary session.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="payrollYear">The payroll year.</param>
        /// <param name="electronicReportingSpecificationId">The electronic reporting specification identifier.</param>
        /// <returns>An instance of the Payment Summary Session.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        IPaymentSummarySession GetPaymentSummarySession(IUnitOfWork uow, int payrollYear, int electronicReportingSpecificationId);

        /// <summary>
        /// Gets the latest payment summary session.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <returns>An instance of the Payment Summary Session.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        IPaymentSummarySession GetLatestPaymentSummarySession(IUnitOfWork uow);
    }
}
