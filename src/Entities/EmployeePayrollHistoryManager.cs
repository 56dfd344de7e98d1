/*
 * Manages EmployeePayrollHistory objects through the base manager and overrides only the lookup by
 * id.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class EmployeePayrollHistoryManager : BusinessObjectManager<ISAPIEmployeePayrollHistory, EmployeePayrollHistory>, IEmployeePayrollHistoryManager
	{
		public EmployeePayrollHistoryManager(IUnitOfWork dc)
			: base(dc)
		{
		}

		/// <summary>
		/// Matches on RecordId. Returns null when no row matches and throws if more than one row
		/// does.
		/// </summary>
		public override ISAPIEmployeePayrollHistory GetItemById(int id)
		{
			return Table.SingleOrDefault(x => x.RecordId == id);
		}
	}
}
