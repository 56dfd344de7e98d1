/*
 * Internal manager for PayRun objects that overrides only the lookup by record id.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	internal class PayRunManager : BusinessObjectManager<ISAPIPayRun, PayRun>, IPayRunManager
	{
		public PayRunManager(IUnitOfWork uow)
			: base(uow)
		{
		}

		/// <summary>
		/// Returns null when no row has this RecordID. Throws if more than one row does.
		/// </summary>
		public override ISAPIPayRun GetItemById(int id)
		{
			return Table.SingleOrDefault(x => x.RecordID == id);
		}
	}
}
