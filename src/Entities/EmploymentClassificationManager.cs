/*
 * Manages EmploymentClassification objects through the base manager and overrides only the lookup
 * by record id.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class EmploymentClassificationManager : BusinessObjectManager<ISAPIEmploymentClassification, EmploymentClassification>, IEmploymentClassificationManager
	{
		public EmploymentClassificationManager(IUnitOfWork dc)
			: base(dc)
		{
		}

		/// <summary>
		/// Matches on RecordID. Returns null when no row matches and throws if more than one row
		/// does.
		/// </summary>
		public override ISAPIEmploymentClassification GetItemById(int id)
		{
			return Table.SingleOrDefault(x => x.RecordID == id);
		}
	}
}
