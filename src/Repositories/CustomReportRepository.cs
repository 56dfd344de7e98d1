/*
 * Reads custom report records from the CustomReport table of a caller-supplied unit of work.
 * Reports can be looked up by name, ignoring case, or listed as lightweight summaries. The name
 * lookup returns a query that has not run yet, while the summary list is fully loaded before the
 * method returns.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
        internal class CustomReportRepository : Repository<ISAPICustomReport>, ICustomReportRepository
        {
                public CustomReportRepository(IProductProfile profile)
                    : base(profile)
                {
                }

                /// <summary>
                /// The Where query runs only when the result is enumerated, so the unit of work
                /// must still be usable at that point.
                /// </summary>
                public IEnumerable<ICustomReport> GetCustomReportByName(IUnitOfWork uow, string reportName)
                {
                        return uow.GetTable<CustomReport>().Where(item => item.ReportName.ToUpper() == reportName.ToUpper());
                }

                public IEnumerable<ICustomReport> GetCustomReportsDetails(IUnitOfWork uow)
                {
                        // First loads only four columns into anonymous objects, then builds
                        // CustomReport instances in memory from them. Other properties of each
                        // report stay at their defaults.
                        return uow.GetTable<CustomReport>().Select(cus => new {cus.RecordID, cus.ReportName , cus.ReportType, cus.Description}).ToList()
                                        .Select(item => new CustomReport() { RecordID = item.RecordID, ReportName = item.ReportName, Description = item.Description, ReportType = item.ReportType }).ToList(); ;
                }
        }
}
