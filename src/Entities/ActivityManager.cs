/*
 * Reads time billing activities from the Activity table, either by record id or by exact
 * identifier text.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.DataAccessLayer.Schema;
using VALNEVIK.Huxley.Services.API.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  /// <summary>
  /// Summary description for ActivityManager
  /// </summary>
  public class ActivityManager : BusinessObjectManager<ISAPIActivity, Activity>, IActivityManager
  {
    public ActivityManager(IUnitOfWork uow) : base(uow) { }

    public override ISAPIActivity GetItemById(int id)
    {
      // Returns null if no row matches, and throws if several do.
      return Table.SingleOrDefault(x => x.RecordID == id);
    }

    /// <summary>
    /// Get Activity by identifier.
    /// </summary>
    /// <param name="activiytIdentifier"></param>
    /// <returns></returns>
    public ISAPIActivity GetActivityByIdentifier(string activiytIdentifier)
    {
      // This filter runs in the store under the database's own string comparison, and ToList
      // materialises the candidate rows.
      var activities = Table.Where(c => c.Identifier.Equals(activiytIdentifier)).ToList();
      // Filters again with ordinal .NET string equality so only exact-case matches remain. Returns
      // null if none match and throws if several do.
      return activities.Where(c => c.Identifier.Equals(activiytIdentifier)).SingleOrDefault();
    }

  }
}
