/*
 * Manages electronic reporting specification data templates through the generic business-object
 * manager, overriding only the lookup by record id.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    internal class ElectronicReportingSpecificationDataTemplateManager : BusinessObjectManager<ISAPIElectronicReportingSpecificationDataTemplate, ElectronicReportingSpecificationDataTemplate>, IElectronicReportingSpecificationDataTemplateManager
    {
        public ElectronicReportingSpecificationDataTemplateManager(IUnitOfWork uow) : base(uow) { }

        public override ISAPIElectronicReportingSpecificationDataTemplate GetItemById(int id)
        {
            // SingleOrDefault returns null when no row has this RecordID and throws
            // InvalidOperationException if more than one row does.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
