namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Enums;
	using VALNEVIK.Huxley.API.Services.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;

	/// <summary>
	///     The extended journal transaction repository.
	/// </summary>
	public interface IJournalTransactionRepository : IRepository<ISAPIJournalTransaction>
	{
		#region New Methods
		/// <summary>
		/// Gets a Journal object
		/// </summary>
		/// <returns> An instance of a IJournalLine </returns>
		IJournalLine GetNewLine();

		/// <summary>
		///  Gets Journal entries based on the Job Id
		/// </summary>
		/// <param name="uow">the unit of work</param>
		/// <param name="jobId">Job Id</param>
		/// <returns>a list of Journal Entries</returns>
		IEnumerable<ISAPIJournalTransaction> GetJournalTransactionByJobId(IUnitOfWork uow, int jobId);

		/// <summary>
		///  Gets all active journal transactions
		/// </summary>
		/// <param name="ds">the unit of work</param>
		/// <returns>a list of Journal Entries</returns>
		/// <exception cref="DataAccessException">
		/// Is thrown when there is a problem accessing the database.
		/// </exception>
		IEnumerable<ISAPIJournalTransaction> GetAllActiveTransactions(IUnitOfWork ds);

		/// <summary>
		/// Gets list of journal transaction by business event id
		/// </summary>
		/// <param name="uow">The data session.</param>
		/// <param name="businessEventId">The accounting event id.</param>
		/// <returns>A list of journal transactions</returns>
		IEnumerable<ISAPIJournalTransaction> GetJournalTransactionByBusinessEventId(IUnitOfWork uow, int businessEventId);

		/// <summary>
		/// Gets journal Transaction by event id list
		/// </summary>
		/// <param name="ds">session</param>
		/// <param name="eventIds">event id</param>
		/// <returns>a list of journal transactions</returns>
		IEnumerable<ISAPIJournalTransaction> GetJournalTransactionsByBusinessEventIds(IUnitOfWork ds, int[] eventIds);

		/// <summary>
		/// Gets list of all journal transaction, both active and not active, by business event id
		/// </summary>
		/// <param name="session">The data session.</param>
		/// <param name="id">Business event id.</param>
		/// <returns>A list of journal transactions</returns>
		IEnumerable<ISAPIJournalTransaction> GetAllJournalTransactionByBusinessEventId(IUnitOfWork session, int id);

		/// <summary>
		/// Counts Journal entries based on the Job Id
		/// </summary>
		/// <param name="uow">the unit of work</param>
		/// <param name="jobId">Job Id</param>
		/// <returns>journal transaction count</returns>
		int GetJournalTransactionByJobIdCount(IUnitOfWork uow, int jobId);

		/// <summary>
		/// Get journal transaction period.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <returns>The period.</returns>
		TimeSpan GetJournalTransactionsPeriod(IUnitOfWork uow);

		/// <summary>
		/// Has reference to job.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="jobId">The job id.</param>
		/// <exception cref="DataAccessException">
		/// Is thrown when there is a problem accessing the database.
		/// </exception>
		bool HasReferenceToJob(IUnitOfWork uow, int jobId);
		/// <summary>
		/// Determines whether the business event has journal transactions before the specified date.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="businessEventId">The business event id.</param>
		/// <param name="date">The date.</param>
		bool HasJournalTransactionsBeforeDate(IUnitOfWork uow, int businessEventId, DateTime date);

		/// <summary>
		/// Gets the un reconciled total.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="accountId">The account id.</param>
		decimal GetUnReconciledTotal(IUnitOfWork uow, int accountId);

		/// <summary>
		/// Gets the account transaction total.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="accountId">The account id.</param>
		/// <param name="dateFrom">The date from.</param>
		/// <param name="dateTo">The date to.</param>
		decimal GetAccountTransactionTotal(IUnitOfWork uow, int accountId, DateTime dateFrom, DateTime dateTo);

		/// <summary>
		/// Has journal transaction line items reconciled.
		/// </summary>
		/// <param name="uow">The UOW.</param>
		/// <param name="accountingEventId">The accounting event id.</param>
		bool JournalTransactionHasReconciledLineItemByBusinessEventId(IUnitOfWork uow, int accountingEventId);

		/// <summary>
		/// Updates the journal lines' clear status.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="journalLineIds">The journal line ids.</param>
		/// <param name="isCleared">The is cleared.</param>
		void UpdateJournalLinesClearStatus(IUnitOfWork uow, int[] journalLineIds, bool isCleared);

		/// <summary>
		/// returns the lastItemId
		/// </summary>
		/// <param name="uow">the uow</param>
		/// <returns>the last Item Id</returns>
		/// <exception cref="DataAccessException">
		/// Is thrown when there is a problem accessing the database.
		/// </exception>
		int GetLastItemId(IUnitOfWork uow);

		/// <summary>
		/// Gets the item row hash.
		/// </summary>
		/// <param name="uow">the unit of work</param>
		/// <param name="recordId">The record id.</param>
		/// <returns>an item row hash</returns>
		/// <exception cref="DataAccessException">
		/// Is thrown when there is a problem accessing the database.
		/// </exception>
		byte[] GetItemRowRowHash(IUnitOfWork uow, int recordId);

		/// <summary>
		/// Determines whether any journal transactions reference the IDs in the supplied query.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="query">The query.</param>
		bool HasJournalTransactionsReferenceAccountId(IUnitOfWork uow, IExecutableQuery<ISAPIJournalTransaction> query);

		/// <summary>
		/// Gets the items by id.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="ids">The ids.</param>
		IEnumerable<IJournalTransaction> GetItemsById(IUnitOfWork uow, IEnumerable<int> ids);

		/// <summary>
		/// Gets the previous reconciled date.
		/// </summary>
		/// <param name="ds">The data session.</param>
		/// <param name="accountId">The account id.</param>
		/// <param name="currentReconciledDate">The current reconciled date.</param>
		DateTime? GetPreviousReconciledDate(IUnitOfWork ds, int accountId, DateTime currentReconciledDate);

		/// <summary>
		/// Resets the reconciliation date.
		/// </summary>
		/// <param name="uow">The unit of work.</param>
		/// <param name="accountId">The account id.</param>
		/// <param name="lastReconciledDate">The last reconciled date.</param>
		void ResetReconciliationDate(IUnitOfWork uow, int accountId, DateTime lastReconciledDate);

		/// <summary>
		/// Gets the journal transactions by card id.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="cardId">The card id.</param>
		IEnumerable<ISAPIJournalTransaction> GetJournalTransactionsByCardId(IUnitOfWork uow, int cardId);

		/// <summary>
		/// Gets the oldest transaction date.
		/// object is null when no records found
		/// </summary>
		/// <param name="uow">The uow.</param>
		DateTime? GetOldestTransactionDate(IUnitOfWork uow);

		#endregion
	}
}
