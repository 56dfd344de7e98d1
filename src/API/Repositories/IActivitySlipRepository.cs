/*
 * Activity slip repository with lookups by card, customer, identifier, activity, job, slip ids,
 * filter parameters and date range. It also checks for references to employees, jobs and hourly
 * wages payroll categories. Most members take an IUnitOfWork, while the employee, job and job
 * event checks take an IDataSession.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IActivitySlipRepository : IRepository<ISAPIActivitySlip>
    {
        IEnumerable<ISAPIActivitySlip> GetActivitySlipByCardId(IUnitOfWork uow, int cardId);

        IEnumerable<ISAPIActivitySlip> GetActivitySlipByCustomerId(IUnitOfWork uow, int cardId);

        ISAPIActivitySlip GetActivitySlipByIdentifier(IUnitOfWork uow, string identifier);

        IEnumerable<ISAPIActivitySlip> GetActivitySlipsByActivityId(IUnitOfWork uow, int activityId);

        IEnumerable<ISAPIActivitySlip> GetActivitySlipsBySlipIds(IUnitOfWork uow,IEnumerable<int> slipIds);

        /// <summary>
        /// Filters on customer, card and job ids together with the workindollar flag.
        /// </summary>
        IEnumerable<ISAPIActivitySlip> GetActivitySlipByFilterParam(IUnitOfWork uow, int customerid, int cardid, int jobid, bool workindollar);

        bool HasReferenceToEmployee(IDataSession session, int cardId);

        bool HasReferenceToJob(IDataSession session, int jobId);

        /// <summary>
        /// Narrower than the next check, because it ties the payroll category to one employee card.
        /// </summary>
        bool HasReferenceToPayrollCategoryForEmployee(IUnitOfWork uow, int cardId, int hourlyWagesPayrollCategoryId);

        bool HasReferenceToHourlyWagesPayrollCategory(IUnitOfWork uow, int hourlyWagesPayrollCategoryId);

        bool HasEventsReferenceJobId(IDataSession ds, int jobId);

        IEnumerable<ISAPIActivitySlip> GetActivitySlipsByJobId(IUnitOfWork ds, int jobId);

        /// <summary>
        /// Projects sale event slip transaction lines for the given slip ids.
        /// </summary>
        IEnumerable<ISaleEventSlipTransactionLineProjection> GetSaleEventSlipTransactionLineProjection(IUnitOfWork unitOfWork, IEnumerable<int> slipIds);

        /// <summary>
        /// Returns IActivitySlip entities for one employee between two DateTime values.
        /// </summary>
        IEnumerable<IActivitySlip> GetItemsByDateRange(IUnitOfWork session, int employeeId, System.DateTime from, System.DateTime to);
    }
}
