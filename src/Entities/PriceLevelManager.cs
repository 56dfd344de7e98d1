/*
 * Looks up price levels in the manager's table, either by record id or by level index.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PriceLevelManager : BusinessObjectManager<ISAPIPriceLevel, PriceLevel>, IPriceLevelManager
    {

        public PriceLevelManager(IUnitOfWork dataContext)
            : base(dataContext)
        { }

        public override ISAPIPriceLevel GetItemById(int id)
        {
            // Returns null for an unknown id and throws if the id is duplicated.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        public ISAPIPriceLevel GetPriceLevelByIndex(int levelIndex)
        {
            // If two rows share a LevelIndex, SingleOrDefault throws InvalidOperationException; if
            // no row has it, the method returns null.
            return Table.Where(c => c.LevelIndex == levelIndex).SingleOrDefault();
        }
    }
}
