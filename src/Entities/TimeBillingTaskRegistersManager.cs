/*
 * Manages time billing task register sets on the shared business object manager base. Its only
 * override is the lookup by record number.
 */
using System.Linq;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class TimeBillingTaskRegistersManager : BusinessObjectManager<ISAPITimeBillingTaskRegisters, TimeBillingTaskRegisters>,
                                                   ITimeBillingTaskRegistersManager
    {
        public TimeBillingTaskRegistersManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        public override ISAPITimeBillingTaskRegisters GetItemById(int id)
        {
            // Returns null when no row has this id; SingleOrDefault throws if more than one row
            // matches.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }
}
