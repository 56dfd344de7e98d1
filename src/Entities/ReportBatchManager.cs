/*
 * Manages report batch records on the shared business object manager base. Its only override is
 * the lookup by record number.
 */
using System.Linq;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class ReportBatchManager : BusinessObjectManager<ISAPIReportBatch, ReportBatch>,
                                          IReportBatchManager
    {
        public ReportBatchManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        public override ISAPIReportBatch GetItemById(int id)
        {
            // Returns null when no row has this id; SingleOrDefault throws if more than one row
            // matches.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
