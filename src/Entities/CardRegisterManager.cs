using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Manager class for the CardRegister business entity.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class implements a partial version of the
	/// <see cref="CardRegister"/> business object.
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
	public class CardRegisterManager : BusinessObjectManager<ISAPICardRegister, CardRegister>, ICardRegisterManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CardRegisterManager"/> class.
		/// </summary>
		/// <param name="dc">  
		/// <para>
		/// The dc.
		/// </para>
		/// </param>
		public CardRegisterManager(IUnitOfWork dc) : base(dc) {}
		
		/// <summary>
		/// Gets the item by id.
		/// </summary>
		/// <param name="id">The unique identifier.</param>
		/// <returns></returns>
		///<since version="2016.11.1.1" />
		public override ISAPICardRegister GetItemById(int id)
		{
			// Returns null when no card register row has this RecordID and throws if several do,
			// so RecordID is relied on to be unique within this table.
			return Table.SingleOrDefault(x=>x.RecordID == id);    
		}
	}
}
