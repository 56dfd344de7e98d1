/*
 * Models a payment template line that carries an account and an amount, with optional splits of
 * that amount across jobs. Callers read and edit the job splits through JobAllocationList. That is
 * a cached list of value objects built once from the EmployeePaymentTemplateLineJobAllocation
 * entity collection, and the entity collection is what persistence sees. PrepareForInsert or
 * PrepareForUpdate reconciles the two. After PrepareForUpdate, GetChangeListForUpdate must be
 * called to pass on the allocations it removed, which wait in oldJobsToDelete until then. Mapped
 * setters raise change events and force change detection only when the value actually differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

[Serializable()]
public class EmployeePaymentTemplateFinancialLine : EmployeePaymentTemplateLineBase, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePaymentTemplateFinancialLine, VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentTemplateFinancialLine
    {
			private int _AccountId;
			private decimal _Amount;
			[NonSerialized] private Account _Account;
			private ICollection<EmployeePaymentTemplateLineJobAllocation> _EmployeePaymentTemplateLineJobAllocation;
			private IList<VALNEVIK.Huxley.API.ValueObjects.IEmployeePaymentTemplateFinancialLineJobAllocation> _jobAllocationVOList;
			/// <summary>
			/// Subscribes OnPropertyChangedEvent to this entity's PropertyChanged event; only the
			/// parameterless constructor calls this, and the lazy-loading constructor reaches it by
			/// chaining.
			/// </summary>
			private void OnCreated()
			{
				PropertyChanged += OnPropertyChangedEvent;
			}
			/// <summary>
			/// Holds allocations that PrepareForUpdate found with no matching JobId and Amount in
			/// JobAllocationList. GetChangeListForUpdate hands them over for deletion and then
			/// clears the list.
			/// </summary>
			private List<EmployeePaymentTemplateLineJobAllocation> oldJobsToDelete =
				new List<EmployeePaymentTemplateLineJobAllocation>();
			public EmployeePaymentTemplateFinancialLine()
			{
				_Account = null;
				// The attach and detach callbacks are handed to the set; they point an
				// allocation's EmployeePaymentTemplateLine back-reference at this line or clear
				// it.
				_EmployeePaymentTemplateLineJobAllocation = new VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<EmployeePaymentTemplateLineJobAllocation>(this, attach_EmployeePaymentTemplateLineJobAllocation, detach_EmployeePaymentTemplateLineJobAllocation);
				// 11 is also listed in EmployeePaymentTemplateFinancialLine_TypeIds at the end of
				// this class.
				_Type = 11;
				OnCreated();
			}
			/// <summary>
			/// Chains to the parameterless constructor first, so the collection, type and event
			/// hook exist before the loaders are stored.
			/// </summary>
			public EmployeePaymentTemplateFinancialLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
			{
				_LazyLoader = lazyLoader;
				_LoadInvoker = loadInvoker;
			}
			[Mapped]
			[System.ComponentModel.DataAnnotations.Schema.Column("AccountId")]
			public int AccountId
			{
				get
				{
					return _AccountId;
				}
				set
				{
					if (_AccountId != value)
					{
						this.SendPropertyChanging();
						_AccountId = value;
						this.SendPropertyChanged("AccountId");
						((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
					}
				}
			}
			[Mapped]
			[System.ComponentModel.DataAnnotations.Schema.Column("Amount")]
			public decimal Amount
			{
				get
				{
					return _Amount;
				}
				set
				{
					if (_Amount != value)
					{
					try
					{
						// Only a check, as the converted result is dropped: a value that cannot
						// fit precision 19 and scale 6, which leaves 13 digits before the point,
						// makes the conversion throw, e.g. 10000000000000 with 14 digits; that is
						// rewrapped as DalOutOfRange and the field stays unchanged.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (System.Exception ex)
					{
						throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.DalOutOfRange, ex);
					}

						this.SendPropertyChanging();
						_Amount = value;
						this.SendPropertyChanged("Amount");
						((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
					}
				}
			}
			[Mapped]
			private Account Account
			{
				get
				{
					// Asks the lazy loader to fill the navigation, then hands the field to the
					// load invoker; with neither set, the field is returned as is.
					_LazyLoader?.Load(this, "Account");
					_LoadInvoker?.Invoke(_Account);
					return _Account;
				}
				set
				{
					if (!ReferenceEquals(_Account, value))
					{
						this.SendPropertyChanging();
						_Account = value;
						this.SendPropertyChanged("Account");
						if (value != null)
						{
							// The id field is written directly, so only "Account" is reported as
							// changed; a null account resets AccountId to 0.
							_AccountId =((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
						}
						else
						{
							_AccountId = default(int);
						}
						((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
					}
				}
			}

			[Mapped]
			public ICollection<EmployeePaymentTemplateLineJobAllocation> EmployeePaymentTemplateLineJobAllocation
			{
				get
				{
					_LazyLoader?.Load(this, "EmployeePaymentTemplateLineJobAllocation");
					_LoadInvoker?.Invoke(_EmployeePaymentTemplateLineJobAllocation);
					return _EmployeePaymentTemplateLineJobAllocation;
				}
				set
				{
					// A replacement collection gets this entity's services injected only when it
					// is a NotifyingHashSet, and the cached JobAllocationList is not rebuilt from
					// it.
					_EmployeePaymentTemplateLineJobAllocation = value;
					((value as VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<EmployeePaymentTemplateLineJobAllocation>))?.InjectEntityServices(this);
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
			private void attach_EmployeePaymentTemplateLineJobAllocation(EmployeePaymentTemplateLineJobAllocation entity)
			{
				this.SendPropertyChanging();
				entity.EmployeePaymentTemplateLine = this;
			}

			private void detach_EmployeePaymentTemplateLineJobAllocation(EmployeePaymentTemplateLineJobAllocation entity)
			{
				this.SendPropertyChanging();
				entity.EmployeePaymentTemplateLine = null;
			}
		int VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentTemplateFinancialLine.AccountId
		{
			get
			{
				return AccountId;
			}
			set
			{
				// Goes through the public property so its change check and notifications apply.
				AccountId = value;
			}
		}
			[NonSerialized]
			private VALNEVIK.Huxley.API.Core.IMutableAmount _amount;

		VALNEVIK.Huxley.API.Core.IMutableAmount VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentTemplateFinancialLine.Amount
		{
			get
			{
				if (_amount == null)
				{
					// Created on first access and reused; both delegates go through the Amount
					// property, so writes made via the wrapper still get the range check and
					// change notification.
					_amount = VALNEVIK.Huxley.BusinessLayer.Utilities.MutableAmountFactory.CreateMutableAmount(
						delegate() { return Amount; }
						,
						delegate(decimal _v) { Amount = _v; }
						);
				}
				return _amount;
			}
		}

		[System.Runtime.Serialization.OnDeserialized]
		void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			// _amount is not serialized, so it is rebuilt here after deserialization with the same
			// delegates as the lazy getter.
			_amount = VALNEVIK.Huxley.BusinessLayer.Utilities.MutableAmountFactory.CreateMutableAmount(
				delegate() { return Amount; }
				,
				delegate(decimal _v) { Amount = _v; }
				);
		}
		public IList<VALNEVIK.Huxley.API.ValueObjects.IEmployeePaymentTemplateFinancialLineJobAllocation> JobAllocationList
		{
			get
			{
				// Built once and then cached: later edits to the entity collection are not seen
				// here, and edits to this list reach the entities only through PrepareForInsert or
				// PrepareForUpdate. An entity whose Amount has no value makes the build throw
				// ItemNotFound.
				if (_jobAllocationVOList == null)
				{
					_jobAllocationVOList = new List<VALNEVIK.Huxley.API.ValueObjects.IEmployeePaymentTemplateFinancialLineJobAllocation>();

					foreach (var jobEntity in EmployeePaymentTemplateLineJobAllocation)
					{
						VALNEVIK.Huxley.API.ValueObjects.IEmployeePaymentTemplateFinancialLineJobAllocation jobVO;
						SetupJobsVOFromEntity(out jobVO, jobEntity);
						_jobAllocationVOList.Add(jobVO);
					}
				}
				return _jobAllocationVOList;
			}
		}
		protected void Copy(VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateFinancialLine other)
		{
			base.Copy(other);
			// Reading JobAllocationList here builds it from this line's current entities before it
			// is cleared. The other line's items are cast to
			// EmployeePaymentTemplateFinancialLineJobAllocationVO to clone them, so any other
			// implementation throws InvalidCastException.
			JobAllocationList.Clear();
			if (other.JobAllocationList != null)
			{
				foreach (VALNEVIK.Huxley.API.ValueObjects.IEmployeePaymentTemplateFinancialLineJobAllocation jobEntity in other.JobAllocationList)
				{
					JobAllocationList.Add((VALNEVIK.Huxley.API.ValueObjects.IEmployeePaymentTemplateFinancialLineJobAllocation)((VALNEVIK.Huxley.BusinessLayer.ValueObjects.EmployeePaymentTemplateFinancialLineJobAllocationVO)jobEntity).Clone());
				}
			}

		if (other.EmployeePaymentTemplateLineJobAllocation != null)
		{
			// The other line's entities are also cloned into this entity collection, added to any
			// already held; the value list filled above is not rebuilt from them.
			foreach (VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation jobAllocation in other.EmployeePaymentTemplateLineJobAllocation)
			{
				this.EmployeePaymentTemplateLineJobAllocation.Add(jobAllocation.Clone());
			}
		}
		}

public override IEnumerable<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetListForAttach()
		{
			List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> localColl = new List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>();

// ToList takes a snapshot of the allocations, which are appended after whatever the base returns.
localColl.AddRange(this.EmployeePaymentTemplateLineJobAllocation.ToList().Cast<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>());

			return base.GetListForAttach()
			.Concat(localColl);
		}

		public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
		{
			// Every current allocation is queued for deletion, with nothing to attach, and merged
			// into the base line's own delete change list.
			IEnumerable<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> deleteList =
				this.EmployeePaymentTemplateLineJobAllocation.Cast<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>();
			VALNEVIK.Huxley.BusinessLayer.Core.ChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>  currentChangeList =
				new VALNEVIK.Huxley.BusinessLayer.Core.ChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>(
				new List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>(),
				deleteList);

			return base.GetChangeListForDelete().MergeWith(currentChangeList);
		}

		public override void PrepareForUpdate()
		{
			// Matches on the pair JobId and Amount value, so a changed amount becomes a delete
			// plus an insert rather than an edit. Example: entities (J1, 100) and (J2, 50) against
			// the list (J1, 100) and (J2, 60): (J2, 50) is removed and queued in oldJobsToDelete,
			// then (J2, 60) is added as a new entity. ToList gives a snapshot so removing during
			// the loop is allowed.
			foreach (var jobAllocation in this.EmployeePaymentTemplateLineJobAllocation.ToList())
			{
				if (!JobAllocationList.Any(c => c.JobId == jobAllocation.JobId && c.Amount.Value == jobAllocation.Amount.Value))
				{
					oldJobsToDelete.Add(jobAllocation);
					this.EmployeePaymentTemplateLineJobAllocation.Remove(jobAllocation);
				}
			}
			foreach (var job in JobAllocationList)
			{
				// Each list item is checked against the set as updated so far, so duplicate pairs
				// in the list yield one entity, not one each.
				if (!EmployeePaymentTemplateLineJobAllocation.Any(c => c.JobId == job.JobId && c.Amount.Value == job.Amount.Value))
				{
					var jobAllocation = new EmployeePaymentTemplateLineJobAllocation();
					FillJobsEntityFromVO(jobAllocation, job);
					this.EmployeePaymentTemplateLineJobAllocation.Add(jobAllocation);
					jobAllocation.PrepareForInsert();
				}
			}
}

		public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForUpdate()
		{
			List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> attachList = new List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>();
			List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> deleteList = new List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>();

			// Drains oldJobsToDelete, so each deletion is reported once; a second call without a
			// new PrepareForUpdate returns none.
			deleteList.AddRange(oldJobsToDelete.Cast<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>());
			oldJobsToDelete.Clear();
			if (this.EmployeePaymentTemplateLineJobAllocation.Count > 0)
			{
				foreach (var jobAllocation in this.EmployeePaymentTemplateLineJobAllocation)
				{
					// Only allocations with RecordID below 1 are attached, such as those
					// PrepareForUpdate or PrepareForInsert just created.
					if (jobAllocation.RecordID < 1)
					{
						attachList.Add(jobAllocation);
					}
				}
			}

			VALNEVIK.Huxley.BusinessLayer.Core.ChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> currentChangeList =
				new VALNEVIK.Huxley.BusinessLayer.Core.ChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>(attachList, deleteList);

			return currentChangeList.MergeWith(base.GetChangeListForUpdate());
		}

		public override void PrepareForInsert()
		{
			base.PrepareForInsert();
			// The base line is prepared before its allocations, and every cached job value becomes
			// a new allocation entity in place of any entities held before.
			var jobs = JobAllocationList;
			// JobAllocationList was read above, so a list not yet cached is built from the old
			// entities before this Clear; read afterwards, it would come out empty.
			this.EmployeePaymentTemplateLineJobAllocation.Clear();
			foreach (var job in jobs)
			{
				var jobAllocation = new EmployeePaymentTemplateLineJobAllocation();
				FillJobsEntityFromVO(jobAllocation, job);
				this.EmployeePaymentTemplateLineJobAllocation.Add(jobAllocation);
				jobAllocation.PrepareForInsert();
			}
		}

		private void SetupJobsVOFromEntity(out VALNEVIK.Huxley.API.ValueObjects.IEmployeePaymentTemplateFinancialLineJobAllocation jobVO,
			VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation jobEntity)
		{
			// A value object needs an amount, so one allocation without an amount aborts the whole
			// list build with ItemNotFound.
			if (!jobEntity.Amount.HasValue)
			{
				throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.ItemNotFound);
			}
			jobVO =
				new VALNEVIK.Huxley.BusinessLayer.ValueObjects.EmployeePaymentTemplateFinancialLineJobAllocationVO(jobEntity.JobId,
				                                                                                               jobEntity.Amount.Value);
		}
		private void FillJobsEntityFromVO(
			VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateLineJobAllocation jobEntity,
			VALNEVIK.Huxley.API.ValueObjects.IEmployeePaymentTemplateFinancialLineJobAllocation jobVO)
		{
			// Only Amount and JobId are copied over; the caller adds the entity to the collection.
			jobEntity.Amount = jobVO.Amount.Value;
			jobEntity.JobId = jobVO.JobId;
		}
		/// <summary>
		/// Contains 11, which this class's constructor assigns to _Type, and 6, which
		/// EmployeePaymentTemplateHourlyWagesLine assigns.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> EmployeePaymentTemplateFinancialLine_TypeIds = new List<int>()
		{
			1,
			2,
			3,
			5,
			6,
			7,
			8,
			9,
			11,
			13
		};

	}
