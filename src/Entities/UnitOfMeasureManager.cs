/*
 * Manager for UnitOfMeasure records exposed through ISAPIUnitOfMeasure; it adds only a lookup by
 * record id to the generic BusinessObjectManager behaviour.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Schema;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  /// <summary>
  /// Manager for units of measure
  /// </summary>
  public class UnitOfMeasureManager : BusinessObjectManager<ISAPIUnitOfMeasure, UnitOfMeasure>, IUnitOfMeasureManager
  {
    public UnitOfMeasureManager(IUnitOfWork dataContext) :
        base(dataContext)
    { }

    public override ISAPIUnitOfMeasure GetItemById(int id)
    {
      // Matches on RecordID in the table, returning null if the id is absent and throwing if more
      // than one row matches.
      return Table.SingleOrDefault(x => x.RecordID == id);
    }
  }
}
