/*
 * Activity transaction line as a business object, cloneable to its own type and bound to
 * IActivityTransactionLine.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.TimeBilling
{
    public interface ISAPIActivityTransactionLine : IBusinessObject, ICloneable<ISAPIActivityTransactionLine>, IActivityTransactionLine
    {
    }
}
