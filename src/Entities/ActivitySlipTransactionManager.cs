using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Manager class for the ActivitySlipTransaction business entity.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class implements a partial version of the
	/// <see cref="ActivitySlipTransaction"/> business object.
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
	public class ActivitySlipTransactionManager : BusinessObjectManager<ISAPIActivitySlipTransaction, ActivitySlipTransaction>, IActivitySlipTransactionManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ActivitySlipTransactionManager"/> class.
		/// </summary>
		/// 
		/// <param name="uow">
		/// The unit of work that the business object classes contained in this
		/// domain class are to operate within.
		/// </param>
		public ActivitySlipTransactionManager(IUnitOfWork uow) : base(uow)
		{
		}
		
		/// <summary>
		/// Gets the item by id.
		/// </summary>
		/// <param name="id">The unique identifier.</param>
		/// <returns></returns>
		///<since version="1.26.0.3"/>
		public override ISAPIActivitySlipTransaction GetItemById(int id)
		{
			// Returns null when no transaction has this RecordID and throws if several do. Any
			// other id filter added here must keep the result at a single row for each id.
			return Table.SingleOrDefault(x=>x.RecordID == id);    
		}
	}
}
