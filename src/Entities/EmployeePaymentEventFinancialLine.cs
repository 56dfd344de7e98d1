/*
 * Models a payment event line that posts an amount to an account and splits that amount across job
 * allocations. Allocations are held twice: as mapped child entities, and as a value-object list
 * built from them on first read, which callers edit. Before saving, PrepareForInsert rebuilds the
 * entities from that list. PrepareForUpdate instead compares the two by job, amount and reimbursed
 * flag, queuing unmatched entities for deletion and creating entities for unmatched entries. The
 * change-list methods then pass those additions and deletions to persistence together with the
 * base class's own lists.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    #region System
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    #endregion

    #region Framework
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    #endregion
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;

	[Serializable]
	public class EmployeePaymentEventFinancialLine : EmployeePaymentEventLineBase, ISAPIEmployeePaymentEventFinancialLine {

		#region Fields

		private int _AccountId;
		private decimal _Amount;
		[NonSerialized]
		private Account _Account;
		private ICollection<EmployeePaymentEventFinancialLineJobAllocation> _EmployeePaymentEventFinancialLineJobAllocation;
		private void OnCreated() {
			this.PropertyChanged += this.OnPropertyChangedEvent;
			this.Amount = decimal.Zero;
		}
		#endregion

			/// <summary>
			/// Holds allocation entities that PrepareForUpdate removed until GetChangeListForUpdate
			/// reports them as deletions and empties the list. PrepareForUpdate must therefore run
			/// before GetChangeListForUpdate for those deletions to be reported in the same save.
			/// </summary>
			private readonly List<EmployeePaymentEventFinancialLineJobAllocation> _oldJobsToDelete = new List<EmployeePaymentEventFinancialLineJobAllocation>();

		#region Constructors
		public EmployeePaymentEventFinancialLine()
		{

			_Account = null;
			// The set calls the attach and detach methods below as entities are added or removed,
			// which keeps each allocation's back reference to this line in step with the set.
			_EmployeePaymentEventFinancialLineJobAllocation = new NotifyingHashSet<EmployeePaymentEventFinancialLineJobAllocation>((IEntityServices)this, attach_EmployeePaymentEventFinancialLineJobAllocation, detach_EmployeePaymentEventFinancialLineJobAllocation);
			// Subclass constructors run after this one and may overwrite the type.
			_Type = 11;
			OnCreated();
		}

		public EmployeePaymentEventFinancialLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Properties
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("AccountId")]
		public int AccountId {
			get {
				return _AccountId;
			}
			set {
				if (_AccountId != value)
				{
					SendPropertyChanging();
					_AccountId = value;
					SendPropertyChanged("AccountId");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Amount")]
		public decimal Amount {
			get {
				return _Amount;
			}
			set {
				if (_Amount != value)
				{
                    try 
                    { 
                        // The converted value is thrown away; the call only checks that the amount
                        // fits a decimal of precision 19 and scale 6. Any conversion failure
                        // surfaces as a DataOutOfRange error, and the amount is left unchanged.
                        global::System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new global::System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (global::System.Exception exc)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DataOutOfRange, exc);
                    }
					SendPropertyChanging();
					_Amount = value;
					SendPropertyChanged("Amount");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		private Account Account {
			get {
				// Both hooks run on every read, so the navigation is loaded on demand when the
				// object was built with loaders.
				if (this._LazyLoader != null) { this._LazyLoader.Load(this, "Account"); }
				if (this._LoadInvoker != null) { this._LoadInvoker.Invoke(_Account); }
				return this._Account;
			}
			set {
				if (_Account != value)
				{
					SendPropertyChanging();
					this._Account = value;
					SendPropertyChanged("Account");
					// The key field is written directly, so only the Account change notice is
					// raised, not one for AccountId. Clearing the account resets the key to 0.
					if (value != null)
					{
						_AccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						_AccountId = default(int);
					}
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		public ICollection<EmployeePaymentEventFinancialLineJobAllocation> EmployeePaymentEventFinancialLineJobAllocation {
			get {
				if (this._LazyLoader != null) { this._LazyLoader.Load(this, "EmployeePaymentEventFinancialLineJobAllocation"); }
				if (this._LoadInvoker != null) { this._LoadInvoker.Invoke(_EmployeePaymentEventFinancialLineJobAllocation); }
				return this._EmployeePaymentEventFinancialLineJobAllocation;
			}
			set {
				// Entity services are handed over only when the new collection is a
				// NotifyingHashSet; any other collection gets no attach or detach callbacks.
				this._EmployeePaymentEventFinancialLineJobAllocation = value;
				(value as NotifyingHashSet<EmployeePaymentEventFinancialLineJobAllocation>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
			}
		}

		private void attach_EmployeePaymentEventFinancialLineJobAllocation(EmployeePaymentEventFinancialLineJobAllocation entity)
		{
			SendPropertyChanging();
			entity.EmployeePaymentEventLine = this;
		}

		private void detach_EmployeePaymentEventFinancialLineJobAllocation(EmployeePaymentEventFinancialLineJobAllocation entity)
		{
			SendPropertyChanging();
			entity.EmployeePaymentEventLine = null;
		}
		#endregion

		/// <summary>
		/// Updates the business object so that it is the reverse of its current value
		/// </summary>
		public override void Reverse()
		{
			// Only the value-object list is rebuilt here; the allocation entities follow later,
			// when PrepareForUpdate or PrepareForInsert reconciles them.
			Amount = -Amount;

			// The snapshot is taken before Clear because the list is both the source and the
			// target; without it every entry would be lost.
			var currentlist = JobAllocationList.ToList();

			JobAllocationList.Clear();

			foreach (var entry in currentlist)
			{
				// Each entry is negated and its reimbursed flag reset to false, so job 5 at 100,
				// reimbursed, becomes job 5 at -100, not reimbursed.
				JobAllocationList.Add(new EmployeePaymentEventFinancialLineJobAllocationVO(entry.JobId, -entry.Amount.Value, false));
			}

		}

		/// <summary>
		/// By default the expense account is the line's own account; the method is virtual so a
		/// subclass can supply another.
		/// </summary>
		public virtual int GetExpenseAccountId()
		{
			return AccountId;
		}

		#region ISAPIEmployeePaymentEventFinancialLine_I_Mapping
		IMutableAmount IEmployeePaymentEventFinancialLine.Amount
		{
			get
			{
				// A fresh wrapper is built on every read. It keeps no value of its own and reads
				// and writes through the Amount property, so its writes pass the same range check
				// and notices.
				InitializeAmount();
				return _amount;
			}
		}

		int IEmployeePaymentEventFinancialLine.AccountId
		{
			get
			{
				return AccountId;
			}
			set
			{
				AccountId = value;
			}
		}
		#endregion //ISAPIEmployeePaymentEventFinancialLine_Mapping

		#region _I_Mapping
		public IList<IEmployeePaymentEventFinancialLineJobAllocation> JobAllocationList
		{
			get
			{
				// Built once from the entity collection, which triggers any lazy load, and cached
				// from then on. Entities added or removed later do not show up in the list.
				// Building it throws an Unexpected error if any entity has no amount.
				if (_jobAllocationVOList == null)
				{
					_jobAllocationVOList = new List<IEmployeePaymentEventFinancialLineJobAllocation>();
					foreach (var job in EmployeePaymentEventFinancialLineJobAllocation)
					{
						IEmployeePaymentEventFinancialLineJobAllocation jobVO;
						SetupJobsVOFromEntity(out jobVO, job);
						_jobAllocationVOList.Add(jobVO);
					}
				}
				return _jobAllocationVOList;
			}
		}
		#endregion

		/// <summary>
		/// Copy the properties from the other EmployeePaymentEventFinancialLine instance into this EmployeePaymentEventFinancialLine instance
		/// </summary>
		/// <param name="other"></param>
		protected void Copy(EmployeePaymentEventFinancialLine other)
		{
            base.Copy(other);

            if (other.JobAllocationList != null)
            {
                foreach (var entry in other.JobAllocationList)
                {
                    // Each source entry must be the concrete value-object type, or the cast
                    // throws. Reading this line's list first builds it from this line's own
                    // entities, so the copies are appended after them.
                    JobAllocationList.Add((IEmployeePaymentEventFinancialLineJobAllocation)((EmployeePaymentEventFinancialLineJobAllocationVO)entry).Clone());
                }
            }
            if (other.EmployeePaymentEventFinancialLineJobAllocation != null)
            {
                foreach (var entry in other.EmployeePaymentEventFinancialLineJobAllocation)
                {
                    // Adding the entity clones fires the attach callback, which points each
                    // clone's back reference at this line. These additions do not refresh the
                    // cached value-object list built above.
                    EmployeePaymentEventFinancialLineJobAllocation.Add(entry.Clone());
                }
            }
		}

		/// <summary>
		/// Copy the properties from the other EmployeePaymentEventFinancialLine instance into this EmployeePaymentEventFinancialLine instance
		/// </summary>
		/// <param name="other"></param>
		protected void Duplicate(EmployeePaymentEventFinancialLine other)
		{
			// Unlike Copy, only value-object entries are cloned; the matching entities are created
			// from them later by PrepareForInsert or PrepareForUpdate.
			base.Duplicate (other);
            if (other.JobAllocationList != null)
            {
                foreach (var entry in other.JobAllocationList)
                {
                    JobAllocationList.Add((IEmployeePaymentEventFinancialLineJobAllocation)((EmployeePaymentEventFinancialLineJobAllocationVO)entry).Clone());
                }
            }
		}


		#region Other_Fields_and_Properties
		private IList<IEmployeePaymentEventFinancialLineJobAllocation> _jobAllocationVOList;

		[NonSerialized]
		private IMutableAmount _amount;
		#endregion

		#region Constructor_Extensions
		private void InitializeAmount()
		{
			_amount = new MutableAmount(() => Amount, _v => Amount = _v);
		}

		/// <summary>
		/// The amount wrapper is not serialized, so it is rebuilt once deserialization finishes.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			InitializeAmount();
		}
		#endregion Constructor_Extensions

		#region GetListForDelete_GetListForUpdate_GetListForAttach
		public override IEnumerable<IPersistable> GetListForAttach()
		{
			return
				base.GetListForAttach().Concat(
				EmployeePaymentEventFinancialLineJobAllocation
				);
		}
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			var collection = EmployeePaymentEventFinancialLineJobAllocation;
			// Nothing is added, and every current allocation entity is marked for deletion, so
			// deleting the line deletes its allocations with it.
			var changeListItems = new ChangeList<IPersistable>(new List<IPersistable>(), collection);
			return base.GetChangeListForDelete().MergeWith(changeListItems);
		}
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();

			// Any job allocations which are not in the VO list must be deleted
			foreach (var entity in EmployeePaymentEventFinancialLineJobAllocation
				.Where(jobAllocation => !JobAllocationList.Any(c => c.JobId == jobAllocation.JobId &&
																	c.Amount.Value == jobAllocation.Amount &&
																	c.IsReimbursed == jobAllocation.IsReimbursed)).ToList())
			{
				// The matches are turned into a list before this loop, since removing from the
				// collection while enumerating it would fail. Removal fires the detach callback,
				// which clears the back reference.
				_oldJobsToDelete.Add(entity);
				EmployeePaymentEventFinancialLineJobAllocation.Remove(entity);
			}

			// any job allocations in the VO list which are not in the entity collection
			//only adding those which are not added before
			foreach (var job in JobAllocationList)
			{
				// A changed entry shows up as one removal and one addition. For example, the
				// entity (job 3, 50, false) no longer matches the entry (job 3, 60, false), so it
				// was removed above and a new entity is created here. Identical entries all match
				// the same entity, so they yield a single row.
				if (!EmployeePaymentEventFinancialLineJobAllocation.Any(c => c.JobId == job.JobId && c.Amount == job.Amount.Value && c.IsReimbursed == job.IsReimbursed))
				{
					var entity = new EmployeePaymentEventFinancialLineJobAllocation();
					FillJobsEntityFromVO(entity, job);
					EmployeePaymentEventFinancialLineJobAllocation.Add(entity);
					entity.PrepareForInsert();
				}
			}
		}
		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			var added = new List<IPersistable>();
			// The queued deletions are copied and the queue emptied, so a repeated call does not
			// report them again.
			var deleted = new List<IPersistable>(_oldJobsToDelete);
			_oldJobsToDelete.Clear();

			// Insert only items which have not been inserted before. PrepareForInsert() does not check this
			if (EmployeePaymentEventFinancialLineJobAllocation.Count > 0)
			{
				// A RecordID below 1 marks an allocation not yet saved, whether it was added by
				// PrepareForUpdate or by PrepareForInsert.
				added.AddRange(EmployeePaymentEventFinancialLineJobAllocation.Where(jobAllocation => jobAllocation.RecordID < 1));
			}

			return new ChangeList<IPersistable>(added, deleted).MergeWith(base.GetChangeListForUpdate());
		}
		public override void PrepareForInsert()
		{
			base.PrepareForInsert();

			// Every VO entry becomes a new row in place of any rows held before, so this assumes a
			// line that has not yet been saved.
			var jobs = JobAllocationList;
			EmployeePaymentEventFinancialLineJobAllocation.Clear();
			foreach (var job in jobs)
			{
				var entity = new EmployeePaymentEventFinancialLineJobAllocation();
				FillJobsEntityFromVO(entity, job);
				EmployeePaymentEventFinancialLineJobAllocation.Add(entity);
				entity.PrepareForInsert();
			}
		}
		#endregion

		#region Private_methods_GetListForDelete_GetListForUpdate&_GetListForAttach
		private static void SetupJobsVOFromEntity(out IEmployeePaymentEventFinancialLineJobAllocation jobVO, EmployeePaymentEventFinancialLineJobAllocation jobEntity)
		{
			if (jobEntity.Amount == null)
			{
				throw new HuxleyDataException(ExceptionCodes.Unexpected);
			}
			jobVO = new EmployeePaymentEventFinancialLineJobAllocationVO(
				jobEntity.JobId,
				jobEntity.Amount.Value,
				jobEntity.IsReimbursed
			);
		}
		private static void FillJobsEntityFromVO(EmployeePaymentEventFinancialLineJobAllocation jobEntity, IEmployeePaymentEventFinancialLineJobAllocation jobVO)
		{
			// These are the three values that PrepareForUpdate matches on.
			jobEntity.Amount = jobVO.Amount.Value;
			jobEntity.JobId = jobVO.JobId;
			jobEntity.IsReimbursed = jobVO.IsReimbursed;
		}
		#endregion 



		/// <summary>
		/// Array of types of EmployeePaymentEventFinancialLine
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> EmployeePaymentEventFinancialLine_TypeIds = new List<int>() { 
			(int)EmployeePaymentEventLineTypes.EmployeeLeave, 
			(int)EmployeePaymentEventLineTypes.EmployeeLeavePayout, 
			(int)EmployeePaymentEventLineTypes.EmployeeLeaveAccrualRelease, 
			(int)EmployeePaymentEventLineTypes.EmployeeSuperannuation, 
			(int)EmployeePaymentEventLineTypes.EmployeeExpense, 
			(int)EmployeePaymentEventLineTypes.FinancialEarnings, 
			(int)EmployeePaymentEventLineTypes.Deduction, 
			(int)EmployeePaymentEventLineTypes.EmployerContribution, 
			(int)EmployeePaymentEventLineTypes.TestAccount, 
			(int)EmployeePaymentEventLineTypes.FinancialAndHourlyEarnings 
		};
	}
}
