/*
 * Manages JobBudget objects and overrides only the lookup by record id.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class JobBudgetManager : BusinessObjectManager<ISAPIJobBudget, JobBudget>, IJobBudgetManager
	{
		public JobBudgetManager(IUnitOfWork dataContext)
			: base(dataContext)
		{
		}

		/// <summary>
		/// Matches on RecordID. Returns null when no row matches and throws if more than one row
		/// does.
		/// </summary>
		public override ISAPIJobBudget GetItemById(int id)
		{
			return Table.SingleOrDefault(x => x.RecordID == id);
		}
	}
}
