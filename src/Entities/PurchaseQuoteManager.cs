/*
 * Finds purchase quotes by record ID, reading the table straight from the unit of work treated as
 * a data context instead of the manager's own table.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class PurchaseQuoteManager : BusinessObjectManager<ISAPIPurchaseQuote, PurchaseQuote>, IPurchaseQuoteManager
	{
		public PurchaseQuoteManager(IUnitOfWork dc)
			: base(dc)
		{
		}

		public override ISAPIPurchaseQuote GetItemById(int id)
		{
			// The cast throws if the unit of work is not an IDataContext; FirstOrDefault takes the
			// first match without checking for duplicates.
			return ((IDataContext)this.UnitOfWork).GetTable<PurchaseQuote>(false).FirstOrDefault(x => x.RecordID == id);
		}
	}
}
