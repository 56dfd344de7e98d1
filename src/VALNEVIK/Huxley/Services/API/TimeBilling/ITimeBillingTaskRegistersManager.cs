/*
 * Specialises IBusinessObjectManager for ISAPITimeBillingTaskRegisters, adding no members of its
 * own.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.Services.API.TimeBilling
{
    public interface ITimeBillingTaskRegistersManager : IBusinessObjectManager<ISAPITimeBillingTaskRegisters>
    {
    }
}
