/*
 * Manager for CategoryCache records exposed as ISAPICategoryCache, adding a lookup by record id to
 * the generic manager.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Schema;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  public class CategoryCacheManager : BusinessObjectManager<ISAPICategoryCache, CategoryCache>, ICategoryCacheManager
  {                
    public CategoryCacheManager(IUnitOfWork dc) : base(dc) { }

    public override ISAPICategoryCache GetItemById(int id)
    {
      // Returns null if no row has this RecordID and throws if several rows do.
      return Table.SingleOrDefault(x => x.RecordID == id);
    }
  }
}
