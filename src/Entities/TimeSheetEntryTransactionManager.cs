/*
 * Manages timesheet entry transaction records for the Australian payroll entities. Its only
 * override is the lookup by record number.
 */
using System.Linq;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class TimeSheetEntryTransactionManager : BusinessObjectManager<ISAPITimeSheetEntryTransaction, TimeSheetEntryTransaction>,
                                                    ITimesheetEntryTransactionManager
    {
        public TimeSheetEntryTransactionManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        public override ISAPITimeSheetEntryTransaction GetItemById(int id)
        {
            // Returns null when no row has this id; SingleOrDefault throws if more than one row
            // matches.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
