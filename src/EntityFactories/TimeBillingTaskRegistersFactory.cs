/*
 * Creates time billing task register sets, either as a bare new instance or for a given year and
 * task pre-filled with twelve zeroed register entries. The static constructor registers the
 * register-set interface against its concrete class before first use.
 */
using System;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using System.Linq;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class TimeBillingTaskRegistersFactory : AggregateFactory<ISAPITimeBillingTaskRegisters, TimeBillingTaskRegisters>,
        ITimeBillingTaskRegistersFactory
    {
        static TimeBillingTaskRegistersFactory()
        {
            RegisterType(typeof(ITimeBillingTaskRegisters), typeof(TimeBillingTaskRegisters));
        }

        public TimeBillingTaskRegistersFactory(IProductProfile profile)
            : base(profile)
        {
        }

        public override ISAPITimeBillingTaskRegisters GetNewItem()
        {
            return new TimeBillingTaskRegisters();
        }
        
        public override ISAPITimeBillingTaskRegisters DuplicateItem(ISAPITimeBillingTaskRegisters original)
        {
            throw new NotImplementedException("TimeBillingTaskRegisters.DuplicateItem not implemented");
        }

        #region ITimeBillingTaskRegistersFactory Members
        /// <summary>
        /// The year and task id are passed through unchanged; no range checks happen here.
        /// </summary>
        public ISAPITimeBillingTaskRegisters GetNewItem(
            Int32 year, Int32 timeBillingTaskId)
        {
            // The twelve-element array only drives Select twelve times, and its null entries are
            // ignored. Each slot becomes a new register value object built from three zero
            // decimals and a zero integer, so the result holds twelve independent zeroed entries
            // rather than one shared instance.
            var registers = Enumerable.ToList(Enumerable.Select<ITimeBillingTaskRegister, ITimeBillingTaskRegister>(new ITimeBillingTaskRegister[12], r => new TimeBillingTaskRegisterVO(
                                                                              0.0M, 
                                                                              0.0M, 
                                                                              0.0M,
                                                                              0
                                                                              )));

            // ToList has already materialized the sequence, so the lambda ran exactly once per
            // slot before the list reaches the constructor.
            return new TimeBillingTaskRegisters(year, timeBillingTaskId, registers);
        }
        #endregion
    }
}
