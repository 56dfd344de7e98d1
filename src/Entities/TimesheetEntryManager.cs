/*
 * Manages timesheet entries with the generic business-object manager, overriding only the lookup
 * by record id.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class TimesheetEntryManager : BusinessObjectManager<ISAPITimesheetEntry, TimesheetEntry>, ITimesheetEntryManager
    {
        public TimesheetEntryManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPITimesheetEntry GetItemById(int id)
        {
            // Returns null for an absent id; several matches make SingleOrDefault throw.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
