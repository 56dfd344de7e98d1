using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Manager class for the ActivitySlip business entity.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class implements a partial version of the
	/// <see cref="ActivitySlip"/> business object.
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
	public class ActivitySlipManager : BusinessObjectManager<ISAPIActivitySlip, ActivitySlip>, IActivitySlipManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ActivitySlipManager"/> class.
		/// </summary>
		/// 
		/// <param name="uow">
		/// The unit of work that the business object classes contained in this
		/// domain class are to operate within.
		/// </param>
		public ActivitySlipManager(IUnitOfWork uow) : base(uow)
		{
		}

		/// <summary>
		/// Gets the item by id.
		/// </summary>
		/// <param name="id">The unique identifier.</param>
		/// <returns></returns>
		///<since version="1.26.0.3"/>
		public override ISAPIActivitySlip GetItemById(int id)
		{
			// SingleOrDefault returns null when no slip has this RecordID and throws
			// InvalidOperationException if more than one does, so RecordID is relied on to be
			// unique. The lookup runs against the manager's Table for this unit of work.
			return Table.SingleOrDefault(x=>x.RecordID == id);    
		}

        /// <summary>
        /// Get all activity slips that exist with the given card id.
        /// </summary>
        /// <param name="cardId">Get all activity slips that exist with the given card id.</param>
        /// <returns></returns>
	    public IEnumerable<IActivitySlip> GetActivitySlipByCardId(int cardId)
	    {
            // Returns a deferred query, so it runs each time it is enumerated and sees the table
            // as it is at that moment. Callers that walk the result more than once should
            // materialise it first.
            return Table.Where(a => a.ProviderCardId == cardId);
	    }

        /// <summary>
        /// Get Activity Slip By Number
        /// </summary>
        /// <param name="activityslipnumber">The Identifier to get slip by.</param>
        /// <returns>Activity Slip Object</returns>
        /// <since version="2016.R1"/>
	    public ISAPIActivitySlip GetActivitySlipByNumber(string activityslipnumber)
	    {
            // The ToList call brings back every slip with a matching Identifier, so the selection
            // after it works on objects in memory. A null argument compares no rows as equal,
            // which leaves the list empty.
            var data = Table.Where(c => c.Identifier.Equals(activityslipnumber)).ToList();

	        // Two slips sharing the same Identifier make SingleOrDefault throw rather than pick
	        // one. No match gives null.
	        var item = data.Where(c => c.Identifier.Equals(activityslipnumber)).SingleOrDefault();
	        
	        return item;
	    }

        /// <summary>
        /// Get all activity slips that exist with the given activity id.
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
		/// <since version="2016.R1"/>
        public IEnumerable<IActivitySlip> GetActivitySlipsByActivityId(int activityId)
        {
            // Deferred like the card lookup, so the filter on ActivityId runs only when the result
            // is enumerated.
            return Table.Where(a => a.ActivityId == activityId);
        }
	}
}
