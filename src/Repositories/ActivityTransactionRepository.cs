/*
 * Stores and queries activity transactions and the lines that bill time against an activity. New
 * headers and lines come from the factory fetched in the constructor, and GetNewLine fills in a
 * line's amounts. IsActivityReferenced asks the data session whether any activity transaction,
 * sale order or sale quote still has a line for a given activity.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	/// <summary>Repository of activity transaction.</summary>
	public class ActivityTransactionRepository : Repository<ISAPIActivityTransaction>, IActivityTransactionRepository
    {
		#region Fields
		/// <summary>
		/// Factory taken from the base class in the constructor; it creates every new transaction
		/// and line this repository returns.
		/// </summary>
		private readonly IActivityTransactionFactory _factory;
		#endregion

		#region Constructors
		internal ActivityTransactionRepository(IProductProfile profile)
			: base (profile)
		{
			// The cast throws if the base class's factory for this profile does not implement
			// IActivityTransactionFactory.
			_factory = (IActivityTransactionFactory) this.GetFactory();
		}
		#endregion

		#region Methods

		public override ISAPIActivityTransaction GetNewItem()
		{
			return _factory.GetNewItem();
		}

		/// <summary>
		/// Sets the activity, units, sale amount and cost of sale on a new line. If the factory's
		/// line is not an ActivityTransactionLine, the `as` cast gives null, no values are set, and
		/// null is returned.
		/// </summary>
		public ISAPIActivityTransactionLine GetNewLine(int activityId, decimal units, decimal sales, decimal costOfSales)
		{
		    var scaffold = _factory.GetNewLine() as ActivityTransactionLine;
		    if (scaffold != null)
		    {
		        scaffold.ActivityId = activityId;
		        scaffold.CostOfSaleAmount = costOfSales;
		        scaffold.BillUnits = units;
		        scaffold.BillAmount = sales;	
		    }

			return scaffold;
		}

		/// <summary>
		/// Returns true if at least one of the three line tables has a line whose ActivityId
		/// matches. Each query uses AsNoTracking, so no entities are attached to the session.
		/// </summary>
		public bool IsActivityReferenced(IDataSession ds, int activityId)
		{
		    // Joins headers to their lines on RecordID = ActivityTransactionId, so only lines that
		    // have a parent transaction count.
		    var timeActivityTransHaveLines = (from activityTrans in ((IUnitOfWork)ds).GetTable<ActivityTransaction>().AsNoTracking()
                    join activityTransLine in ((IUnitOfWork)ds).GetTable<ActivityTransactionLine>().AsNoTracking() on activityTrans.RecordID equals activityTransLine.ActivityTransactionId
                    where activityTransLine.ActivityId == activityId
                    select activityTrans)
                    .Any();

		    // OfType keeps only time-billing lines from the sale order line table before joining
		    // them to their parent orders.
		    var timeSaleOrderHaveLines = (from activityTrans in ((IUnitOfWork)ds).GetTable<SaleOrder>().AsNoTracking()
                    join activityTransLine in ((IUnitOfWork)ds).GetTable<SaleOrderLineBase>().AsNoTracking().OfType<SaleOrderTimeBillingLine>() on activityTrans.RecordID equals activityTransLine.ParentSaleOrderId
                    where activityTransLine.ActivityId == activityId
		                         select activityTrans)
		            .Any();

            var timeSaleQuoteHaveLines = (from activityTrans in ((IUnitOfWork)ds).GetTable<SaleQuote>().AsNoTracking()
                                            join activityTransLine in ((IUnitOfWork)ds).GetTable<SaleQuoteLineBase>().AsNoTracking().OfType<SaleQuoteTimeBillingLine>() on activityTrans.RecordID equals activityTransLine.ParentSaleQuoteId
                                          where activityTransLine.ActivityId == activityId
                                          select activityTrans)
                                      .Any();

            // Each Any() above has already run its own query, so all three database round trips
            // happen even when the first finds a match.
            var result =  timeActivityTransHaveLines |  timeSaleOrderHaveLines | timeSaleQuoteHaveLines;
			return result;																									 
		}
		#endregion
	}
}
