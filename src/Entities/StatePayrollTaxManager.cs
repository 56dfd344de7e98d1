/*
 * Manages StatePayrollTax objects through the base manager and overrides only the lookup by id.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class StatePayrollTaxManager : BusinessObjectManager<ISAPIStatePayrollTax, StatePayrollTax>, IStatePayrollTaxManager
	{
		public StatePayrollTaxManager(IUnitOfWork dc)
			: base(dc)
		{
		}

		/// <summary>
		/// Matches on RecordId. Returns null when no row matches and throws if more than one row
		/// does.
		/// </summary>
		public override ISAPIStatePayrollTax GetItemById(int id)
		{
			return Table.SingleOrDefault(x => x.RecordId == id);
		}
	}
}
