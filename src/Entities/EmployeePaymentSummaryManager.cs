/*
 * Manages employee payment summaries with the generic business-object manager, adding only a
 * lookup by record id.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;


using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System.Linq;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class EmployeePaymentSummaryManager : BusinessObjectManager<ISAPIEmployeePaymentSummary, EmployeePaymentSummary>, IEmployeePaymentSummaryManager
    {
        public EmployeePaymentSummaryManager(IUnitOfWork uow) : base(uow) { }

        public override ISAPIEmployeePaymentSummary GetItemById(int id)
        {
            // Returns null when no row matches; SingleOrDefault throws if several rows share the
            // id.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
