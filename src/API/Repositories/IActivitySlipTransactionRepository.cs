/*
 * Activity slip transaction repository that builds new lines from a slip id, an amount and units,
 * and reads the transaction lines of one slip within a unit of work.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.Services.API.TimeBilling.Services;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IActivitySlipTransactionRepository : IRepository<ISAPIActivitySlipTransaction>
    {
        ISAPIActivitySlipTransactionLine GetNewLine(int activitySlipId, decimal amount, decimal units);
        IEnumerable<ISAPIActivitySlipTransactionLine> GetSlipTransactionLinesByActivitySlipId(IUnitOfWork ds, int activitySlipId);
    }
}
