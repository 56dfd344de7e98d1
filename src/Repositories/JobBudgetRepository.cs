using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	/// <summary>
	/// Provides the means for obtaining and storing job budgets.
	/// This repository is the primary means for the business layer to work with job budgets and
	/// therefor this repository implements a number of business layer interfaces.
	/// </summary>
	public class JobBudgetRepository : Repository<ISAPIJobBudget>, IJobBudgetRepository, ICombineAccounts
	{
		/// <summary>
		/// Constructor performs necessary initializations
		/// </summary>
		protected JobBudgetRepository(IProductProfile profile) : base(profile)
		{
		}

		/// <summary>
		/// Obtains a single job budget for given job and account id
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <param name="jobId">The job to which this budget belongs to</param>
		/// <param name="accountId">The account to which this budget belongs to</param>
		/// <returns>The matching <see cref="ISAPIJobBudget"/>, or null if there is none</returns>
		public ISAPIJobBudget GetJobBudgetByJobAndAccountId(IUnitOfWork uow, int jobId, int accountId)
		{
			// This is read without tracking, so changes made to the returned budget are not saved
			// by this unit of work. If several budgets match, which one comes first is not
			// defined, since no order is applied.
			return uow.GetTable<JobBudget>(false)
				.FirstOrDefault(j => j.JobId == jobId && j.AccountId == accountId);
		}

		/// <summary>
		/// Obtains all of the job budgets for a given Job
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <param name="jobId">The ID of the job</param>
		/// <returns>A collection of JobBudgets, each of them with a valid ID</returns>
		public IEnumerable<ISAPIJobBudget> GetJobBudgetsByJobId(IUnitOfWork uow, int jobId)
		{
			// The result is a deferred query, so it runs on enumeration and needs the unit of work
			// to still be open then. A job with no budgets gives an empty sequence.
			return uow.GetTable<JobBudget>(false)
				.Where(j => j.JobId == jobId);
		}

		/// <summary>
		/// Checks weather any JobBudgets are assigned to a particular account
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <param name="accountId">The ID of the account to check JobBudgets for</param>
		/// <returns>Returns if any JobBudgets are assigned to the Account</returns>
		public bool HasJobBudgetByAccountId(IUnitOfWork uow, int accountId)
		{
			// This uses Any so the database can stop at the first match rather than loading rows.
			return uow.GetTable<JobBudget>(false)
					  .Any(j => j.AccountId == accountId);
		}

		#region ICombineAccounts Members
		void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
		{
			// Every budget on the secondary account is moved to the primary account in one
			// set-based update. Budgets already loaded in the unit of work keep the old AccountId,
			// and no check is made for a job ending up with two budgets on the primary account.
			unitOfWork.UpdateSet<JobBudget, JobBudget>(
				_x => _x.AccountId == accountPair.SecondaryAccountId,
				new ColumnAssignment<JobBudget, int?>(_x => _x.AccountId,
						accountPair.PrimaryAccountId, unitOfWork.Connection));
		}
		#endregion
	}

}
