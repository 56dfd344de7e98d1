/*
 * Gives typed access to stored AccountBalanceForeign rows through the shared business-object
 * manager over a unit of work, overriding only the lookup by id.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region Managers

	public class AccountBalanceForeignManager : BusinessObjectManager<ISAPIAccountBalanceForeign, AccountBalanceForeign>, IAccountBalanceForeignManager
	{

//Generate Insert BEGIN

		public AccountBalanceForeignManager(IUnitOfWork dc): base(dc)
		{
		}

//Generate Insert END

//Generate GetItemForId BEGIN

		public override ISAPIAccountBalanceForeign GetItemById(int id)
		{
			// Returns null when no row has the id and throws if more than one does.
			return Table.SingleOrDefault(x => x.RecordID == id);
		}

//Generate GetItemForId END
   }

	#endregion
}
