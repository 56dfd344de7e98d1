/*
 * Manages inventory pools through the generic business object manager. Its only override looks up
 * a pool by its RecordID.
 */
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;

using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	internal class InventoryPoolManager : Huxley.BusinessLayer.Core.BusinessObjectManager<ISAPIInventoryPool, InventoryPool>, VALNEVIK.Huxley.BusinessLayer.API.Managers.IInventoryPoolManager
	{ 
        public InventoryPoolManager(IUnitOfWork dc) : base(dc)
        {
		}

        /// <summary>
        /// SingleOrDefault gives null when no pool has this id. It throws InvalidOperationException
        /// if two or more pools share it, so RecordID must stay unique.
        /// </summary>
        public override ISAPIInventoryPool GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

    }  
}
