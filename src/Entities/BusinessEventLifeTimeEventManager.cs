/*
 * Serves ISAPIBusinessEventLifeTimeEvent through the generic BusinessObjectManager base with
 * BusinessEventLifeTimeEvent as the entity, adding no members of its own and passing the unit of
 * work straight to the base constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using System.ServiceModel.Channels;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class BusinessEventLifeTimeEventManager : BusinessObjectManager<ISAPIBusinessEventLifeTimeEvent, BusinessEventLifeTimeEvent>, IBusinessEventLifeTimeEventManager
    {
        public BusinessEventLifeTimeEventManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
