/*
 * Activity slip transaction line as a business object, cloneable to its own type and bound to
 * IActivitySlipTransactionLine.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.TimeBilling.Services
{
    public interface ISAPIActivitySlipTransactionLine : IBusinessObject, ICloneable<ISAPIActivitySlipTransactionLine>, IActivitySlipTransactionLine
    {
    }
}
