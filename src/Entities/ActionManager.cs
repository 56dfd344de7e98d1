/*
 * Generic manager for action subtypes stored in the shared Action table, where TEntity picks the
 * concrete type that lookups return.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Schema;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  public class ActionManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, Action>, IActionManager<TInterface> 
    where TInterface : IAction
    where TEntity : Action, TInterface, new()
    {
    public ActionManager(IUnitOfWork dc) :
      base(dc) { }

    public override TInterface GetItemById(int id)
    {
      // Queries Action through the unit of work as an IDataContext. No match gives null, while a
      // row of another Action subtype makes the TEntity cast throw.
      return (TEntity)((IDataContext)UnitOfWork).GetTable<Action>(false).SingleOrDefault(x => x.RecordID == id);
    }
  }
}
