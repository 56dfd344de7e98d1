using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Manager class for the BankFeedJournalLine business entity.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class implements a partial version of the
	/// <see cref="BankFeedJournalLine"/> business object.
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
	public class BankFeedJournalLineManager : BusinessObjectManager<ISAPIBankFeedJournalLine, BankFeedJournalLine>, IBankFeedJournalLineManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BankFeedJournalLineManager"/> class.
		/// </summary>
		/// <param name="uow">  
		/// <para>
		/// The uow.
		/// </para>
		/// </param>
		public BankFeedJournalLineManager(IUnitOfWork uow) : base(uow) {}
		
	}
}
