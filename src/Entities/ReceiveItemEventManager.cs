/*
 * Adds no logic of its own; the BusinessEventManager base supplies all behaviour for the
 * receive-item event types.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class ReceiveItemEventManager : BusinessEventManager<ISAPIReceiveItemEvent
                                                               , ReceiveItemEvent>
                                         , IReceiveItemEventManager
    {
        /// <summary>
        /// Hands the unit of work to the base and stores nothing.
        /// </summary>
        public ReceiveItemEventManager(IUnitOfWork dc) : base(dc)
        {
        }
    }
}
