/*
 * Manager for CategoryRegister records exposed as ISAPICategoryRegister, adding a lookup by record
 * id to BusinessObjectManager.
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
  public class CategoryRegisterManager : BusinessObjectManager<ISAPICategoryRegister, CategoryRegister>,
     ICategoryRegisterManager
  {                
    public CategoryRegisterManager(IUnitOfWork dc) : base(dc) { }

    public override ISAPICategoryRegister GetItemById(int id)
    {
      // Returns null when nothing matches the id, and SingleOrDefault throws on more than one
      // match.
      return Table.SingleOrDefault(x => x.RecordID == id);
    }
  }
}
