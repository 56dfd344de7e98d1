/*
 * Declares queries and calculations over employee payment summaries that belong to a payment
 * summary session id. Each query and calculation takes the caller's IUnitOfWork, while
 * GetNewEtpInformation returns an IEtpDetails without one.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using System.Collections.Generic;

    /// <summary>
    /// This is a special kind of entity repository that doesn't use the entity_EntityCode naming convention
    /// </summary>
    public interface IEmployeePaymentSummaryRepository : IRepository<ISAPIEmployeePaymentSummary>
    {
        IEtpDetails GetNewEtpInformation();

        /// <summary>
        /// The payroll details id is optional and defaults to null when callers leave it out.
        /// </summary>
        IEnumerable<IEmployeePaymentSummary> GetEmployeePaymentSummaries(IUnitOfWork uow, int paymentSummarySessionId, int? employeePayrollDetailsId = null);

        IEnumerable<ISAPIEmployeePaymentSummary> GetEmployeePaymentSummariesByPayrollDetails(IUnitOfWork uow, int employeePayrollDetailsId);

        /// <summary>
        /// Both calculation methods take only a session id and return
        /// IReportableEmployerPaymentSummary rows for that session.
        /// </summary>
        IEnumerable<IReportableEmployerPaymentSummary> CalculateReportableEmployerSuper(IUnitOfWork ds, int paymentSummarySessionId);

        IEnumerable<IReportableEmployerPaymentSummary> CalculateGeneratedAmount(IUnitOfWork uow, int paymentSummarySessionId);

        /// <summary>
        /// The ids already present are passed as an array, and the result is a sequence of ints
        /// rather than summary entities.
        /// </summary>
        IEnumerable<int> GetEmployeePaymentSummariesForNewEmployee(IUnitOfWork uow, int paymentSummarySessionId, int[] existingEmployeePayrollDetailIds);

        bool AreEmployeePaymentSummariesForSession(IUnitOfWork uow, int paymentSummarySessionId);
    }
}
