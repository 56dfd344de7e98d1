/*
 * Reads the first accounting-properties row, or an unsaved default when there is none. On update
 * it overwrites that row's fields, inserts the row when it reports IsNew, and then submits.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class AccountingPropertiesRepository : IAccountingPropertiesRepository
	{
		public IAccountingProperties GetAccountingProperties(IDataContext dataContext)
		{
			// An empty table yields a fresh AccountingProperties instead of null, so callers get a
			// non-null object either way.
			return dataContext.GetTable<AccountingProperties>().FirstOrDefault() ?? new AccountingProperties ();
		}

		/// <summary>
		/// dataContext must also implement ISubmittableContext, because the method casts it to
		/// submit. If any earlier step throws, nothing is saved.
		/// </summary>
		public void UpdateAccountingProperties(IDataContext dataContext, System.DateTime convertDate, int lastFiscalMonth, int currentFiscalYear, System.DateTime? lastRolloverDate)
		{
			// The cast to the writable interface throws InvalidCastException if the returned
			// object does not implement it.
			var item = (API.IIntAccountingProperties)GetAccountingProperties(dataContext);

			item.ConvertDate = convertDate;
			item.LastFiscalMonth = lastFiscalMonth;
			item.CurrentFiscalYear = currentFiscalYear;
			// Always 13, whatever the caller passes; no parameter controls it.
			item.NumberPeriods = 13;
			item.LastRolloverDate = lastRolloverDate;

			// Only an item that reports IsNew gets a fresh UID and is queued for insert. Otherwise
			// the edits to the loaded row are saved by SubmitChanges alone.
			if (item.IsNew)
			{
				item.UID = System.Guid.NewGuid();
				dataContext.GetTable<AccountingProperties>().InsertOnSubmit((IAccountingProperties)item);
			}

			((ISubmittableContext)dataContext).SubmitChanges();
		}
	}
}
