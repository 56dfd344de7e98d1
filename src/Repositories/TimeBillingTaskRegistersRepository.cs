/*
 * Keeps yearly register aggregates for time billing tasks, keyed by year and task id. New
 * aggregates come from the factory using both key parts, and both key-based queries filter on
 * those same two columns. Insert stores an aggregate only when it carries some nonzero amount. The
 * two Has checks differ in scope: one looks only for nonzero register lines, the other for any
 * aggregate row of the task.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Services.TimeBilling;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.API.Entities;
using DataHandling = VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class TimeBillingTaskRegistersRepository : PeriodicValueRepository<ISAPITimeBillingTaskRegisters, TimeBillingTaskRegisters, TimeBillingTaskRegistersKey>, ITimeBillingTaskRegistersRepository
	{
		internal TimeBillingTaskRegistersRepository(IProductProfile productProfile) : base(productProfile)
		{
		}

		public override ISAPITimeBillingTaskRegisters GetNewItem(TimeBillingTaskRegistersKey key)
		{
			return ((ITimeBillingTaskRegistersFactory)GetFactory()).GetNewItem(key.Year, key.TimeBillingTaskId);
		}

		/// <summary>
		/// Same filter as GetByKeyQuery below; keep the two in step if the key changes, or lookups
		/// by key would disagree.
		/// </summary>
		protected override IEnumerable<ISAPITimeBillingTaskRegisters> GetItemsByKey(IUnitOfWork ds, TimeBillingTaskRegistersKey key)
		{
			return ds.GetTable<TimeBillingTaskRegisters>()
				.Where(item => item.TimeBillingTaskId == key.TimeBillingTaskId
				&& item.Year == key.Year);
		}

		protected override IQueryable<TimeBillingTaskRegisters> GetByKeyQuery(IUnitOfWork uow, TimeBillingTaskRegistersKey key)
		{
			return uow.GetTable<TimeBillingTaskRegisters>()
				.Where(item => item.TimeBillingTaskId == key.TimeBillingTaskId
				&& item.Year == key.Year);
		}

		public IEnumerable<ISAPITimeBillingTaskRegisters> GetRegistersByTimeBillingTask(IUnitOfWork uow, int timeBillingTaskId)
		{
			return uow.GetTable<TimeBillingTaskRegisters>().Where(item => item.TimeBillingTaskId == timeBillingTaskId);
		}

		public IEnumerable<ISAPITimeBillingTaskRegisters> GetRegistersByTimeBillingTaskandYear(IUnitOfWork uow, int timeBillingTaskId, int fromHistoryYear, int toHistoryYear)
		{
			// Both year bounds are inclusive: from 2019 to 2021 returns the years 2019, 2020 and
			// 2021.
			return uow.GetTable<TimeBillingTaskRegisters>().Where(item => item.TimeBillingTaskId == timeBillingTaskId && item.Year >= fromHistoryYear && item.Year <= toHistoryYear);
		}

		public override void Insert(IUnitOfWork uow, ISAPITimeBillingTaskRegisters aggregate)
		{
			// Stored only if at least one register has nonzero Units, Sales or CostOfSales; an
			// aggregate whose registers are all zero, or that has no registers, is dropped without
			// inserting anything.
			if (aggregate.Registers.Where(
				reg => reg.Units != 0 || reg.Sales != 0 || reg.CostOfSales != 0).Any())
			{
				base.Insert(uow, aggregate);
			}
		}

		public bool HasTimeBillingTaskRegisters(IUnitOfWork uow, int timeBillingTaskId)
		{
			// Reaches the task through each line's parent aggregate and is true only when the task
			// has a line with a nonzero amount.
			var register = uow.GetTable<TimeBillingTaskRegister>().Any(x => (x.Units != 0 || x.Sales != 0 || x.CostOfSales != 0) && x.TimeBillingTaskRegisters.TimeBillingTaskId == timeBillingTaskId);
			return register;
		}

		public bool HasTimeBillingTaskRegistersWithZero(IUnitOfWork uow, int timeBillingTaskId)
		{
			// Unlike the check above, true for any aggregate row of the task, even one whose lines
			// are all zero.
			var register = uow.GetTable<TimeBillingTaskRegisters>().Any(x => x.TimeBillingTaskId == timeBillingTaskId);
			return register;
		}
	}
}
