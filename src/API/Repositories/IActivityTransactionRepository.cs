/*
 * Activity transaction repository that builds new lines from an activity id, units, sales and cost
 * of sales, and checks through a data session whether an activity is referenced.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IActivityTransactionRepository : IRepository<ISAPIActivityTransaction>
    {
        ISAPIActivityTransactionLine GetNewLine(int activityId, decimal units, decimal sales, decimal costOfSales);

        bool IsActivityReferenced(IDataSession ds, int activityId);
    }
}
