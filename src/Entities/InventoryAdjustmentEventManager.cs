/*
 * Manages inventory adjustment events through the generic business event manager. It adds no logic
 * of its own.
 */
using System.Data.Common;
using System.Linq.Expressions;

using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.DataAccessLayer;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Also implements the event-manager interface typed on the adjustment event, so callers can
	/// use it as a plain event manager.
	/// </summary>
	public class InventoryAdjustmentEventManager : Huxley.BusinessLayer.Entities.BusinessEventManager<ISAPIInventoryAdjustmentEvent, InventoryAdjustmentEvent>, VALNEVIK.Huxley.BusinessLayer.API.Managers.IInventoryAdjustmentEventManager, VALNEVIK.Huxley.API.Entities.IBusinessEventManager<VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryAdjustmentEvent>
	{ 
        /// <summary>
        /// Only hands the unit of work to the base constructor.
        /// </summary>
        public InventoryAdjustmentEventManager(IUnitOfWork dc) : base(dc)
        {
        }
	}  
}
