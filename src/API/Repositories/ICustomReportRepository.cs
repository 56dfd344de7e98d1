/*
 * Reads custom reports by name or as a full details list; the name lookup returns a sequence, so a
 * name may match several reports.
 */
using System.Collections.Generic;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICustomReportRepository : IRepository<ISAPICustomReport>
    {
        IEnumerable<ICustomReport> GetCustomReportByName(IUnitOfWork uow, string reportName);
        IEnumerable<ICustomReport> GetCustomReportsDetails(IUnitOfWork uow);
    }
}
