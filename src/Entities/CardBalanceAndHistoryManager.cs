using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Manager class for the CardBalanceAndHistory business entity.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class implements a partial version of the
	/// <see cref="CardBalanceAndHistory"/> business object.
	/// </para>
	/// <para>
	/// The constructor of this class must always accept a single argument of type
	/// <see cref="IUnitOfWork"/>.  The base class will set the appropriate instance
	/// of the unit of work (based on the two class generic constructor).  Inside of the
	/// constructors for this class you must always call the class base constructor
	/// passing in the unit of work, by using the base constructor call.  e.g.
	/// (": base(unitOfWork)", see the constructor below).
	/// </para>
	/// </remarks>
	public class CardBalanceAndHistoryManager : BusinessObjectManager<ISAPICardBalanceAndHistory, CardBalanceAndHistory>, ICardBalanceAndHistoryManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CardBalanceAndHistoryManager"/> class.
		/// </summary>
		/// <param name="dc">  
		/// <para>
		/// The dc.
		/// </para>
		/// </param>
		public CardBalanceAndHistoryManager(IUnitOfWork dc) : base(dc) {}
		
		/// <summary>
		/// Gets the item by id.
		/// </summary>
		/// <param name="id">The unique identifier.</param>
		/// <returns></returns>
		///<since version="2016.11.1.1" />
		public override ISAPICardBalanceAndHistory GetItemById(int id)
		{
			// Returns null when no card balance row has this RecordID and throws
			// InvalidOperationException if more than one row has it. Callers must check the result
			// before they use it.
			return Table.SingleOrDefault(x=>x.RecordID == id);    
		}
	}
}
