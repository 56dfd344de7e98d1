/*
 * Manages role records. Apart from its constructor, all of its behaviour is inherited from the
 * business object manager base.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class RoleManager : BusinessObjectManager<ISAPIRole, Role>,IRoleManager
    {
        public RoleManager(IUnitOfWork uow)
            : base(uow)
        {
        }

    }
}
