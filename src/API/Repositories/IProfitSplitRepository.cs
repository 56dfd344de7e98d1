/*
 * Adds reads to the base profit-split repository, each run inside the unit of work the caller
 * passes in.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities.ProfitSplit;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface IProfitSplitRepository: IRepository<IProfitSplit>
	{
		IEnumerable<int> GetAllUsages(IUnitOfWork uow);
		IEnumerable<IProfitSplit> GetAll(IUnitOfWork uow);
		/// <summary>
		/// Picks one profit split by a date.
		/// </summary>
		IProfitSplit GetByDate(IUnitOfWork uow, System.DateTime asOfDate);
	}
}
