using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Manager class for the AccountBalance business entity.
	/// </summary>
	public class AccountBalanceManager : BusinessObjectManager<ISAPIAccountBalance, AccountBalance>, IAccountBalanceManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AccountBalanceManager"/> class.
		/// </summary>
		/// <param name="dc">  
		/// <para>
		/// The dc.
		/// </para>
		/// </param>
		public AccountBalanceManager(IUnitOfWork dc) : base(dc) {}

		/// <summary>
		/// Gets the account balance by id.
		/// </summary>
		/// <param name="id">The unique identifier.</param>
		/// <returns></returns>
		///<since version="2016.11.1.1" />
		public override ISAPIAccountBalance GetItemById(int id)
		{
			// SingleOrDefault returns null for an unknown RecordID and throws if two balance rows
			// share it.
			return Table.SingleOrDefault(x=>x.RecordID == id);    
		}
	}
}
