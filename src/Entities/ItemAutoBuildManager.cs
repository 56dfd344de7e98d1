/*
 * Manages item auto-build records through the generic business object manager. Its only override
 * looks up a record by its RecordID.
 */
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;

using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	internal class ItemAutoBuildManager : Huxley.BusinessLayer.Core.BusinessObjectManager<ISAPIItemAutoBuild, ItemAutoBuild>, VALNEVIK.Huxley.BusinessLayer.API.Managers.IItemAutoBuildManager
	{ 
        public ItemAutoBuildManager(IUnitOfWork dc) : base(dc)
        {
		}

        /// <summary>
        /// SingleOrDefault gives null when nothing matches. It throws InvalidOperationException on
        /// duplicate RecordIDs, so callers rely on the id being unique.
        /// </summary>
        public override ISAPIItemAutoBuild GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

    }  
}
