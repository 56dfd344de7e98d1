/*
 * Time billing task registers aggregate: a periodic value keyed by TimeBillingTaskRegistersKey
 * that exposes its individual task registers as a get-only sequence.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.TimeBilling;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.TimeBilling
{
    public interface ISAPITimeBillingTaskRegisters : IAggregateRoot, IPeriodicValue<TimeBillingTaskRegistersKey>
    {
        IEnumerable<ITimeBillingTaskRegister> Registers { get; }
    }
}
