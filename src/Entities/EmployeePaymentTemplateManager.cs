/*
 * Manages EmployeePaymentTemplate objects and overrides only the lookup by record id.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class EmployeePaymentTemplateManager : BusinessObjectManager<ISAPIEmployeePaymentTemplate, EmployeePaymentTemplate>
	{
		public EmployeePaymentTemplateManager(IUnitOfWork dc)
			: base(dc)
		{
		}

		/// <summary>
		/// Returns null when no row has this RecordID. Throws if more than one row does.
		/// </summary>
		public override ISAPIEmployeePaymentTemplate GetItemById(int id)
		{
			return Table.SingleOrDefault(x => x.RecordID == id);
		}
	}
}
