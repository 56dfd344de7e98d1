/*
 * Creates activity slip transactions and their lines, and reads the lines stored for one slip. The
 * factory is taken from the base repository once, in the constructor, and every later GetNewItem
 * and GetNewLine call reuses it. New lines are created empty by the factory and then given the
 * slip id, amount and units passed in.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.Services.API.TimeBilling.Services;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class ActivitySlipTransactionRepository : Repository<ISAPIActivitySlipTransaction>, IActivitySlipTransactionRepository
    {
        private readonly IActivitySlipTransactionFactory _factory;
        internal ActivitySlipTransactionRepository(IProductProfile profile)
            : base(profile)
        {
            // The explicit cast throws if GetFactory returns another factory type, so a mismatch
            // fails at construction rather than on first use.
            _factory = (IActivitySlipTransactionFactory)GetFactory();
        }

        public override ISAPIActivitySlipTransaction GetNewItem()
        {
            return _factory.GetNewItem();
        }

        public ISAPIActivitySlipTransactionLine GetNewLine(int activitySlipId, decimal amount, decimal units)
        {
            // The as cast yields null when the factory's line is not the entity type; the fields
            // are then left unset and null is returned.
            var retval = _factory.GetNewLine() as Entities.ActivitySlipTransactionLine;
            if (retval != null)
            {
                retval.ActivitySlipId = activitySlipId;
                retval.Amount = amount;
                retval.Units = units;
            }
            return retval;
        }

        public IEnumerable<ISAPIActivitySlipTransactionLine> GetSlipTransactionLinesByActivitySlipId(IUnitOfWork uow, int activitySlipId)
        {
            // Deferred query: the lines are read only when the caller enumerates the result.
            return from item in uow.GetTable<Entities.ActivitySlipTransactionLine>()
                   where item.ActivitySlipId == activitySlipId
                   select item;
        }
    }
}
