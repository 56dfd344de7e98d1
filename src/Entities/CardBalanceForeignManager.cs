/*
 * Manager for CardBalanceForeign records that inherits its generic behaviour from
 * BusinessObjectManager and adds a lookup by record id.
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
  public class CardBalanceForeignManager : BusinessObjectManager<ISAPICardBalanceForeign, CardBalanceForeign>,
    ICardBalanceForeignManager
  {                
    public CardBalanceForeignManager(IUnitOfWork uow) : base(uow) { }

    public override ISAPICardBalanceForeign GetItemById(int id)
    {
      // Returns null when no row has the id, and SingleOrDefault throws if several rows share it.
      return Table.SingleOrDefault(x => x.RecordID == id);
    }
  }
}
