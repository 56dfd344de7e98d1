/*
 * Specialises the generic business-object manager for user audit records; the constructor only
 * passes on the unit of work.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class UserAuditManager : BusinessObjectManager<ISAPIUserAudit, UserAudit>, IUserAuditManager
    {
        public UserAuditManager(IUnitOfWork uow) : base(uow) { }
    }
}
