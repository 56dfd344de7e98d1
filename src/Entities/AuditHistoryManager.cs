/*
 * Serves ISAPIAuditHistory through the generic BusinessObjectManager base with AuditHistory as the
 * entity, adding no members and passing the unit of work straight to it.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using System.ServiceModel.Channels;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class AuditHistoryManager : BusinessObjectManager<ISAPIAuditHistory, AuditHistory>, IAuditHistoryManager
    {
        public AuditHistoryManager(IUnitOfWork uow) : base(uow)
        {
        }
    }
}
