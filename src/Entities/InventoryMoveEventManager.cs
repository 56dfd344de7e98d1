/*
 * Manages inventory move events through the hierarchical manager. NonFinancialInventoryEvent is
 * the third type argument, and all behaviour comes from that base.
 */
using System.Data.Common;
using System.Linq.Expressions;

using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.DataAccessLayer;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class InventoryMoveEventManager : Huxley.BusinessLayer.Core.HierarchicalBusinessObjectManager<ISAPIInventoryMoveEvent, InventoryMoveEvent, NonFinancialInventoryEvent>, VALNEVIK.Huxley.BusinessLayer.API.Managers.IInventoryMoveEventManager
	{ 
        /// <summary>
        /// Adds no setup of its own. It only hands the unit of work to the base constructor.
        /// </summary>
        public InventoryMoveEventManager(IUnitOfWork dc) : base(dc)
        {
        }
	}  
}
