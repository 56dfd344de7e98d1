/*
 * Looks up comments by record id, on top of the shared manager base.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CommentManager : BusinessObjectManager<ISAPIComment, Comment>, ICommentManager
    {
        public CommentManager(IUnitOfWork dataContext) : base(dataContext) { }

        /// <summary>
        /// Returns null when no comment has this RecordID, and throws if more than one does.
        /// </summary>
        public override ISAPIComment GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
