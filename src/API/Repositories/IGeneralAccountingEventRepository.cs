/*
 * Declares the repository for general accounting events, which can also be queried through
 * IQueryableRepository. New events can be built from a template. The other members find events by
 * job, tax code, reversal id, or end-of-year memo and starting date, or count the matches of an
 * IExecutableQuery.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface IGeneralAccountingEventRepository : IRepository<ISAPIGeneralAccountingEvent>, IRepositoryBase
		, IQueryableRepository<ISAPIGeneralAccountingEvent>
	{
		ISAPIGeneralAccountingEventLine GetNewLine();
		ISAPIGeneralAccountingEvent GetNewItem(ISAPIGeneralAccountingEventTemplate template);

		IEnumerable<ISAPIGeneralAccountingEvent> GetGeneralAccountingEventByJobId(IUnitOfWork uow, int jobId);
		/// <summary>
		/// Count counterpart of GetGeneralAccountingEventByJobId, returning only how many events
		/// match the job id.
		/// </summary>
		int GetGeneralAccountingEventByJobIdCount(IUnitOfWork uow, int jobId);

		int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIGeneralAccountingEvent> query);

		IEnumerable<ISAPIGeneralAccountingEvent> GetGeneralAccountingEventByTaxCodeId(IUnitOfWork uow, int taxCodeId);

		IEnumerable<ISAPIGeneralAccountingEvent> GetGeneralAccountingEventByReversalId(BusinessLayer.Core.IUnitOfWork uow, int id);

		/// <summary>
		/// The memos parameter is a params array, so callers may pass zero or more memo strings
		/// after the starting date.
		/// </summary>
		IEnumerable<ISAPIGeneralAccountingEvent> GetEndOfYearAdjustmentTransactions(IUnitOfWork uow, System.DateTime startingDate, params string[] memos);
	}
}
