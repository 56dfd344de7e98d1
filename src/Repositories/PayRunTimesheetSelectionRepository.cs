/*
 * Returns the timesheet selections that belong to one pay run by filtering the
 * PayRunTimesheetSelection table of the given session on PayRunId.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
     public class PayRunTimesheetSelectionRepository : Repository<ISAPIPayRunTimesheetSelection>, IPayRunTimesheetSelectionRepository
     {
          internal PayRunTimesheetSelectionRepository(IProductProfile profile)
               : base(profile)
          { }

          public IEnumerable<ISAPIPayRunTimesheetSelection> GetPayRunTimesheetSelection(IDataSession session, int payrunId)
          {
               // The session must be an IUnitOfWork, or the cast throws InvalidCastException. The
               // Where is deferred, so rows are read on enumeration, and an empty result means the
               // pay run has no selections.
               return ((IUnitOfWork)session).GetTable<PayRunTimesheetSelection>().Where(d => d.PayRunId == payrunId);
          }
     }
}
