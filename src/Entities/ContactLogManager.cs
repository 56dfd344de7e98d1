/*
 * Reads contact log entries, either every entry for a card or only the entries for a card that
 * fall within an optional range of days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class ContactLogManager : BusinessObjectManager<ISAPIContactLog, ContactLog>,  IContactLogManager
    {
        public ContactLogManager(IUnitOfWork dataContext) : base(dataContext)
        {
        }
        
        public override ISAPIContactLog GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        public IEnumerable<ISAPIContactLog> GetContactLogByCard(int cardId)
        {
            return Table.Where(a => a.CardRecordId == cardId);
        }

        /// <summary>
        /// Returns null when there is no unit of work. A bound equal to DateTime.MinValue leaves
        /// that side of the range open. Both sides are cut to the start of the day, so each bound
        /// includes its whole day: a fromDate of 5 March 15:00 still keeps a log dated 5 March
        /// 09:00.
        /// </summary>
        public IEnumerable<ISAPIContactLog> GetContactLogByCardAndDate(int cardId, DateTime fromDate, DateTime toDate)
        {
            if (UnitOfWork == null)
                return null;

            IEnumerable<ContactLog> res = null;

            res = Table.Where(contactLog => contactLog.Card != null && contactLog.Card.Id == cardId);

            // Because res is typed IEnumerable, these date filters use Enumerable.Where and run in
            // memory over the results of the card query.
            if (fromDate != DateTime.MinValue)
            {
                res = res.Where(contactLog => contactLog.ContactDate.StartOfDay() >= fromDate.StartOfDay());
            }

            if (toDate != DateTime.MinValue)
            {
                res = res.Where(contactLog => contactLog.ContactDate.StartOfDay() <= toDate.StartOfDay());
            }

            return res;
        }
        
    }
}
