using VALNEVIK.Huxley.API;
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
	/// This class provides the means to work with jobs. 
	/// This repository refers to all of the jobs in the company twin.
	/// Provides extra methods that apply specifically to jobs and therefor
	/// the business layer will work with IJobRepository instead of IRepository
	/// </summary>
	public class JobRepository : Repository<ISAPIJob>, IJobRepository, ICombineAccounts, ICombineCards
	{
		/// <summary>
		/// Constructor performs necessary initializations
		/// </summary>
		protected JobRepository(IProductProfile profile) : base(profile)
		{
		}

		/// <summary>
		/// Deletes the Jobs and its children from the database
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <param name="aggregate">The JobAggregate</param>
		public override void Delete(IUnitOfWork uow, ISAPIJob aggregate)
		{
			// Children go first so that each sub-job, and through the recursion every deeper
			// level, is removed before the header row it points at.
			DeleteJobChildren(uow, aggregate);
			base.Delete(uow, aggregate);
		}

		/// <summary>
		/// Deletes all children of a parent job
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <param name="job">The parent job</param>
		private void DeleteJobChildren(IUnitOfWork uow, ISAPIJob job)
		{
			// Only header jobs are searched for children. A detail job whose Id is used as a
			// ParentPtr elsewhere is deleted without touching those rows.
			if (job.IsHeader)
			{
				//we have to load all children job to ensure we delete all history
				var jobChildren = GetJobChildren(uow, job);
				foreach (ISAPIJob child in jobChildren)
				{
					// Delete is virtual and recurses here, so a child that is itself a header
					// clears its own children first. A cycle in ParentPtr links would recurse
					// without end.
					Delete(uow, child);
				}
			}
		}

		/// <summary>
		/// Finds if a job has child jobs or not
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <param name="parentJob">The job that we'd like to check</param>
		/// <returns>True if <see cref="ISAPIJob"/> is a parent job, false otherwise</returns>
		public bool JobHasChildren(IUnitOfWork uow, ISAPIJob parentJob)
		{
			// This queries rows directly rather than checking IsHeader, so a header job with no
			// sub-jobs returns false.
			return uow.GetTable<Job>(false).Any(x => x.ParentPtr == parentJob.Id);
		}

		/// <summary>
		/// Gets all the jobs whose ParentPtr field is the same as the Id field in IJob
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <param name="parentJob">The parent job</param>
		/// <returns>A collection of jobs that ParentPtr == Id</returns>
		public IEnumerable<ISAPIJob> GetJobChildren(IUnitOfWork uow, ISAPIJob parentJob)
		{
			return GetJobManager(uow).GetJobChildren(parentJob);
		}

		/// <summary>
		/// Gets all the parent jobs i.e. jobs with IsHeader = true
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <returns>A collection of jobs that are parent jobs i.e. jobs with IsHeader = true</returns>
		public IEnumerable<ISAPIJob> GetParentJobs(IUnitOfWork uow)
		{
			return GetJobManager(uow).GetParentJobs();
		}

		/// <summary>
		/// Gets all the detail jobs i.e. jobs with IsHeader = false
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <returns>A collection of jobs that are detail jobs i.e. jobs with IsHeader = false</returns>
		public IEnumerable<ISAPIJob> GetDetailJobs(IUnitOfWork uow)
		{
			return GetJobManager(uow).GetDetailJobs();
		}

		/// <summary>
		/// Gets the top most parent jobs.
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <returns>A collection of top most parent jobs</returns>
		public IEnumerable<ISAPIJob> GetTopMostParentJobs(IUnitOfWork uow)
		{
			return GetJobManager(uow).GetTopMostParentJobs();
		}

		/// <summary>
		/// Gets all a job matching a JobNumber
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <param name="jobNumber">The jobNumber string</param>
		/// <returns>An <see cref="ISAPIJob"/></returns>
		public ISAPIJob GetJobByNumber(IUnitOfWork uow, string jobNumber)
		{
			return GetJobManager(uow).GetJobByNumber(jobNumber);
		}

		/// <summary>
		/// Gets all the jobs in a table that belonging to card
		/// </summary>
		/// <param name="uow">The context of the current transaction</param>
		/// <param name="cardId">The ID of the card</param>
		/// <returns>A collection of jobs that belong to card</returns>
		public IEnumerable<ISAPIJob> GetJobsByCard(IUnitOfWork uow, int cardId)
		{
			return GetJobManager(uow).GetJobsByCard(cardId);
		}

		/// <summary>
		/// Attaches the given job cache to the given job during insert operation.
		/// </summary>
		/// <param name="ds">Provides the current data session.</param>
		/// <param name="jobItem">The job which will be inserted.</param>
		/// <param name="newJobCache">The job cache to attach to the job.</param>
		/// <exception cref="HuxleyServiceException">Thrown if the job item already exists.</exception>
		public void AttacheJobCacheOnInsert(IDataSession ds, IJob jobItem, ISAPIJobCache newJobCache)
		{
			// Only a job not yet stored may receive a cache this way. An existing job is rejected
			// before any change is made.
			if (!jobItem.IsNew)
			{
				throw new HuxleyServiceException(ExceptionCodes.OperationNotSupported, "Existing job items are not supported.");
			}
			// The cast assumes the concrete Job entity. Any other IJob implementation throws
			// InvalidCastException.
			var job = (Job)jobItem;
			// A cache that is already attached is kept and the new one ignored. If newJobCache is
			// not a JobCache, the "as" yields null and the property stays null.
			if (job.JobCache == null)
			{
				job.JobCache = newJobCache as JobCache;
			}
		}

		/// <summary>
		/// Performs a query, returning a result set.
		/// </summary>
		/// <param name="uow">The context of the current transaction.</param>
		/// <param name="query">The IExecutableQuery instance to perform against the underlying data source.</param>
		/// <returns>An ISAPIJob result set.</returns>
		public IEnumerable<ISAPIJob> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPIJob> query)
		{
			// The query runs over an untracked table, so jobs it returns are not change-tracked by
			// this unit of work.
			var dataSource = uow.GetTable<Job>(false);
			return query.DoQuery(dataSource);
		}

		/// <summary>
		/// Provides an implementation of getting the job manager.
		/// </summary>
		/// <param name="uow">The context of the current transaction.</param>
		/// <returns>An implementation of IJobManager.</returns>
		private IJobManager GetJobManager(IUnitOfWork uow)
		{
			// The cast assumes the manager from the base repository implements IJobManager, and
			// throws InvalidCastException otherwise.
			return (IJobManager)GetManager(uow);
		}
		#region ICombineAccounts Members
		/// <summary>
		/// Jobs hold no account link of their own, so combining accounts leaves this table
		/// unchanged. Budget links are moved by JobBudgetRepository.
		/// </summary>
		void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair) { }
		#endregion

		#region ICombineCards Members
		/// <summary>
		/// This is a set-based update run against the connection. Entities already loaded in the
		/// unit of work keep the old CustomerCardId until reloaded.
		/// </summary>
		void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
		{
			unitOfWork.UpdateSet<Job, Job>(
				_x => _x.CustomerCardId == cardPair.SecondaryCardId,
				new ColumnAssignment<Job, int?>(_x => _x.CustomerCardId,
						cardPair.PrimaryCardId, unitOfWork.Connection));
		}
		#endregion
	}
}
