/*
 * Represents one allocation line of a profit split, holding a line number, an allocation type and
 * value, and optional current-earnings and retained-earnings accounts. Mapped setters follow the
 * parent's pattern: act only on a real change, raise PropertyChanging, store, raise
 * PropertyChanged, then request change detection. Navigation setters also copy the related
 * entity's RealId into the matching key field. The ProfitSplit setter moves this line between
 * parents' allocation sets. Lazy loading and change detection depend on services from the
 * constructor or SetServices, and without them members work on in-memory state only.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.ProfitSplit;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
	[Table("ProfitSplitAllocation")]
	public class ProfitSplitAllocation : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, IProfitSplitAllocation
	{
		private int						 _RecordID;
		private byte[]					 _ChangeCtr;
		private int						 _LineNumber;
		/// <summary>
		/// Key of the owning ProfitSplit; the ProfitSplit setter overwrites it, setting 0 when the
		/// parent is cleared.
		/// </summary>
		private int                      _ProfitSplitRecordId;
		private Nullable<int>			 _CurrentEarningsAccountRecordId;
		private Nullable<int>			 _RetainedEarningsAccountRecordId;
		private int						 _AllocationType;
		private decimal					 _AllocationValue;
		/// <summary>
		/// The account navigations are left out of binary serialization, while the parent reference
		/// below is serialized with this entity.
		/// </summary>
		[NonSerialized]		private Account		 _RetainedEarningsAccount;
		[NonSerialized]		private Account		 _CurrentEarningsAccount;
		private ProfitSplit		 _ProfitSplit;
		[NonSerialized]
		protected ILazyLoader					_LazyLoader;
		[NonSerialized]
		protected ILoadInvoker					_LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges			_ForceDetectChanges;
		public ProfitSplitAllocation() : base()
		{
			this._RetainedEarningsAccount	= default(Account);
			this._CurrentEarningsAccount	= default(Account);
			this._ProfitSplit		= default(ProfitSplit);
		}
		/// <summary>
		/// Chains to the default constructor, then stores the loader services; change detection
		/// stays unset until SetServices runs.
		/// </summary>
		public ProfitSplitAllocation(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			this._LazyLoader    = lazyLoader;
			this._LoadInvoker   = loadInvoker;
		}
		[Mapped]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return this._RecordID; }
			set
			{
				if(this._RecordID != value)
				{
					this.SendPropertyChanging();
					this._RecordID = value; 
					this.SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return this._ChangeCtr; }
			set
			{
				// Arrays compare by reference, so a new array with identical bytes still raises
				// both events.
				if(this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value; 
					this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("LineNumber")]
		public int LineNumber
		{
			get { return this._LineNumber; }
			set
			{
				if(this._LineNumber != value)
				{
					this.SendPropertyChanging();
					this._LineNumber = value; 
					this.SendPropertyChanged("LineNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("ProfitSplitRecordId")]
		public int ProfitSplitRecordId
		{
			get { return this._ProfitSplitRecordId; }
			set
			{
				if(this._ProfitSplitRecordId != value)
				{
					this.SendPropertyChanging();
					this._ProfitSplitRecordId	= value; 
					this.SendPropertyChanged("ProfitSplitRecordId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("CurrentEarningsAccountRecordId")]
		public Nullable<int> CurrentEarningsAccountRecordId
		{
			get { return this._CurrentEarningsAccountRecordId; }
			set
			{
				if(this._CurrentEarningsAccountRecordId != value)
				{
					this.SendPropertyChanging();
					this._CurrentEarningsAccountRecordId = value; 
					this.SendPropertyChanged("CurrentEarningsAccountRecordId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("RetainedEarningsAccountRecordId")]
		public Nullable<int> RetainedEarningsAccountRecordId
		{
			get { return this._RetainedEarningsAccountRecordId; }
			set
			{
				if(this._RetainedEarningsAccountRecordId != value)
				{
					this.SendPropertyChanging();
					this._RetainedEarningsAccountRecordId = value; 
					this.SendPropertyChanged("RetainedEarningsAccountRecordId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("AllocationType")]
		public int AllocationType
		{
			get { return this._AllocationType; }
			set
			{
				if(this._AllocationType != value)
				{
					this.SendPropertyChanging();
					this._AllocationType = value; 
					this.SendPropertyChanged("AllocationType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("AllocationValue")]
		public decimal AllocationValue
		{
			get { return this._AllocationValue; }
			set
			{
				if(this._AllocationValue != value)
				{
					// Validation only: the value must fit SQL decimal(19,6), which leaves 13
					// digits before the point, so 12345678901234.5 fails while 1234567890123.5
					// passes. The converted result is discarded and the original decimal is
					// stored.
					try 
					{
						SqlDecimal sqlDecimal = new SqlDecimal(value);
						SqlDecimal.ConvertToPrecScale(sqlDecimal, 19, 6);
					}
					catch(Exception ex)
					{
						// Any conversion failure surfaces as HuxleyDataException wrapping the
						// original exception, before events fire or the field changes.
						throw new HuxleyDataException(ExceptionCodes.HuxleyDataException, ex);
					}
					this.SendPropertyChanging();
					this._AllocationValue = value; 
					this.SendPropertyChanged("AllocationValue");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Private navigation, reachable only inside this class and through the mapping; assigning
		/// it keeps RetainedEarningsAccountRecordId in step.
		/// </summary>
		[Mapped]
		private Account RetainedEarningsAccount
		{
			get
			{ 
                _LazyLoader?.Load(this, "RetainedEarningsAccount");
                _LoadInvoker?.Invoke(this._RetainedEarningsAccount);
                return this._RetainedEarningsAccount;
			}
			set
			{ 
				if(this._RetainedEarningsAccount != value)
				{
					this.SendPropertyChanging();
					this._RetainedEarningsAccount = value; 
					this.SendPropertyChanged("RetainedEarningsAccount");
					// The key is written straight to the field, so no PropertyChanged fires for
					// RetainedEarningsAccountRecordId; an account not yet saved has RealId 0 and
					// stores 0, not null.
					if (value != null)
					    this._RetainedEarningsAccountRecordId = ((IEntityServices)value).RealId;
                    else
					    this._RetainedEarningsAccountRecordId = default(Nullable<int>);
					((IEntityServices)this).ForceDetectChanges();
				}			
			}
		}
		[Mapped]
		private Account CurrentEarningsAccount
		{
			get
			{ 
                _LazyLoader?.Load(this, "CurrentEarningsAccount");
                _LoadInvoker?.Invoke(this._CurrentEarningsAccount);
                return this._CurrentEarningsAccount;
			}
			set
			{ 
				if(this._CurrentEarningsAccount != value)
				{
					this.SendPropertyChanging();
					this._CurrentEarningsAccount = value; 
					this.SendPropertyChanged("CurrentEarningsAccount");
					// Same key sync for the current-earnings account: null clears the key, and any
					// other value takes the account's RealId.
					if (value != null)
					    this._CurrentEarningsAccountRecordId = ((IEntityServices)value).RealId;
                    else
					    this._CurrentEarningsAccountRecordId = default(Nullable<int>);
					((IEntityServices)this).ForceDetectChanges();
				}			
			}
		}
		[Mapped]
		public ProfitSplit ProfitSplit
		{
			get
			{ 
                _LazyLoader?.Load(this, "ProfitSplit");
                _LoadInvoker?.Invoke(this._ProfitSplit);
                return this._ProfitSplit;
			}
			set
			{ 
				// The old parent is cleared from the field before Remove, and the new one is
				// stored before Add. When the set's callbacks call back into this setter, they
				// find the field already matching and return at once instead of recursing.
				ProfitSplit itemOld = this._ProfitSplit;
				if(itemOld != value)
				{
					this.SendPropertyChanging();
					if(itemOld != null)
					{
						this._ProfitSplit			= default(ProfitSplit);
						// Reading the old parent's ProfitSplitAllocation also runs that parent's
						// lazy loader before the removal.
						itemOld.ProfitSplitAllocation.Remove(this);
					}
					this._ProfitSplit			= value;
					ProfitSplit newValue		= value;
					if(newValue != null)
					{
						newValue.ProfitSplitAllocation.Add(this);
						// Copies the parent's current RecordID; for an unsaved parent this is 0
						// and stays 0 here until the key is reassigned.
						this._ProfitSplitRecordId		= ((IEntityServices)newValue).RealId;
					}
					else
						this._ProfitSplitRecordId		= default(int);
					// Raised only after both collections and the key are updated, and only for
					// ProfitSplit, not for ProfitSplitRecordId.
					this.SendPropertyChanged("ProfitSplit");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		int IEntityServices.RealId
		{
			get { return this._RecordID; }
		}
		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
	
		protected virtual void SendPropertyChanging()
		{
			if(this.PropertyChanging != null)
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if(this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Fills only the missing services; factories run only for null slots, so
		/// constructor-supplied loaders are kept.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if(this._LazyLoader == null) {
				this._LazyLoader			= lazyLoader();
			}
            if(this._LoadInvoker == null) {
				this._LoadInvoker			= loadInvoker();
			}
            if(this._ForceDetectChanges == null) {
				this._ForceDetectChanges	= forceDetectChanges();
			}
		}

		/// <summary>
		/// After this, getters stop lazy-loading and setters stop triggering change detection,
		/// though events still fire.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			this._LazyLoader			= null;
			this._LoadInvoker			= null;
			this._ForceDetectChanges	= null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if(this._ForceDetectChanges != null) {
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Zeroes the key without events or change detection; ProfitSplitRecordId and the account
		/// keys keep their values.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{			
			this._RecordID = 0;			
		}

		/// <summary>
		/// Runs the default constructor so the navigations start null, then CopyEntity works from
		/// the source.
		/// </summary>
		protected ProfitSplitAllocation(ProfitSplitAllocation source) : this()
		{
			this.Copy(source);
		}
		protected void Copy(ProfitSplitAllocation other)
		{
			this.CopyEntity(other);
		}
		public IProfitSplitAllocation Clone()
		{
			return new ProfitSplitAllocation(this);
		}

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        #region Special PSL Code

        public override int Id => RecordID;

        /// <summary>
        /// Enum view over the stored int; the setter routes through AllocationType so events and
        /// change detection fire.
        /// </summary>
        ProfitSplitAllocationType IProfitSplitAllocation.AllocationType
        {
            get => (ProfitSplitAllocationType) AllocationType;
            set => AllocationType = (int) value;
        }

        #endregion
    }
}
