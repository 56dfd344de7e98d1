/*
 * Looks up tags by record ID or by exact name, relying on the generic base for all other
 * operations.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class TagManager : BusinessObjectManager<ISAPITag, Tag>, ITagManager
    {
        public TagManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPITag GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        public ISAPITag GetTagByName(string name)
        {
            // Matches Tag1 exactly. Returns null when no tag has the name and throws if two tags
            // share it.
            return Table.Where(c => c.Tag1 == name).SingleOrDefault();
        }
    }
}
