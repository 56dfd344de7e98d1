using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Periodic value repository for time billing task registers, keyed by
    /// TimeBillingTaskRegistersKey.
    /// </summary>
    public interface ITimeBillingTaskRegistersRepository : IPeriodicValueRepository<ISAPITimeBillingTaskRegisters, TimeBillingTaskRegistersKey>
    {
	    /// <summary>
	    /// Gets a the time billing task register for a time billing task by task id and fiscal year.
	    /// </summary>
	    /// <param name="uow"></param>
	    /// <param name="timeBillingTaskId"></param>
	    /// <param name="fromHistoryYear"></param>
	    /// <param name="toHistoryYear"></param>
	    /// <returns></returns>
	    IEnumerable<ISAPITimeBillingTaskRegisters> GetRegistersByTimeBillingTaskandYear(IUnitOfWork uow, int timeBillingTaskId, int fromHistoryYear, int toHistoryYear);

		/// <summary>
		/// Gets a the time billing task register for a time billing task
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="timeBillingTaskId"></param>
		/// <returns></returns>
	    IEnumerable<ISAPITimeBillingTaskRegisters> GetRegistersByTimeBillingTask(IUnitOfWork uow, int timeBillingTaskId);

		/// <summary>
		/// Determines if the time billing task has any registers record
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="timeBillingTaskId"></param>
		/// <returns></returns>
	    bool HasTimeBillingTaskRegisters(IUnitOfWork uow, int timeBillingTaskId);

	    /// <summary>
	    /// Variant of HasTimeBillingTaskRegisters that also takes zero-valued register records into
	    /// account.
	    /// </summary>
	    bool HasTimeBillingTaskRegistersWithZero(IUnitOfWork uow, int timeBillingTaskId);
    }
}
