/*
 * Manages electronic reporting specifications through the generic business-object manager,
 * overriding only the lookup by record id.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System.Linq;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    internal class ElectronicReportingSpecificationManager : BusinessObjectManager<ISAPIElectronicReportingSpecification, ElectronicReportingSpecification>, IElectronicReportingSpecificationManager
    {
        public ElectronicReportingSpecificationManager(IUnitOfWork uow) : base(uow) { }

        public override ISAPIElectronicReportingSpecification GetItemById(int id)
        {
            // Returns null for an unknown id; if two rows share the RecordID, SingleOrDefault
            // throws.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
