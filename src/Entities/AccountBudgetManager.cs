/*
 * Looks up account budget records by record ID and leaves every other operation to the generic
 * manager base. SingleOrDefault returns null when no row matches and throws if more than one row
 * shares the ID.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class AccountBudgetManager : BusinessObjectManager<ISAPIAccountBudget, AccountBudget>, IAccountBudgetManager
    {
        public AccountBudgetManager(IUnitOfWork dataContext) : base(dataContext){}

        public override ISAPIAccountBudget GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
