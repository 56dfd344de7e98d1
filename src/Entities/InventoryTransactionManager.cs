/*
 * Manages inventory transactions through the generic business object manager. Its only change is a
 * lookup by RecordID in the base class's Table.
 */
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;

using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class InventoryTransactionManager : Huxley.BusinessLayer.Core.BusinessObjectManager<ISAPIInventoryTransaction, InventoryTransaction>, VALNEVIK.Huxley.BusinessLayer.API.Managers.IInventoryTransactionManager
	{ 
        public InventoryTransactionManager(IUnitOfWork dc) : base(dc)
        {
		}

        /// <summary>
        /// Returns null when no transaction matches, for example id 0 with no such row.
        /// SingleOrDefault throws when more than one row carries the same RecordID.
        /// </summary>
        public override ISAPIInventoryTransaction GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

    }  
}
