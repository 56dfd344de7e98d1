/*
 * Represents one profit split record and its set of allocation lines as a mapped business object.
 * Each mapped setter acts only when the value really changes: it raises PropertyChanging, stores
 * the value, raises PropertyChanged with the property name, then asks the injected
 * change-detection service, if one is set, to rescan. The allocation collection is a notifying set
 * whose add and remove callbacks keep each allocation's back-reference pointing here. Its getter
 * runs the injected lazy loader before returning. Services arrive through the constructor or
 * SetServices, and OnLoaded must run after loading to fill the interface-facing allocation list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.ProfitSplit;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
	[Table("ProfitSplit")]
	public class ProfitSplit : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, IProfitSplit, ICloneable, ILoadable, ILoadExecutor
	{
		private int                           _RecordID;
		private byte[]                        _ChangeCtr;
		private Nullable<Guid>                _UID;
		private DateTime                      _LastModified;
		private int                           _FiscalYear;
		private int                           _LastFiscalMonth;
		private int                           _CompanyType;
		private ICollection<ProfitSplitAllocation>	_ProfitSplitAllocation;
		[NonSerialized]
		protected ILazyLoader					_LazyLoader;
		[NonSerialized]
		protected ILoadInvoker					_LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges			_ForceDetectChanges;
		public ProfitSplit() : base()
		{
			// The set is created here so a fresh instance starts with a non-null collection; the
			// two callbacks set or clear each allocation's ProfitSplit when it is added or
			// removed.
			this._ProfitSplitAllocation	= new NotifyingHashSet<ProfitSplitAllocation>(this, attach_ProfitSplitAllocation, detach_ProfitSplitAllocation);
		}
		/// <summary>
		/// Chains to the default constructor first so the allocation set exists before the loader
		/// services are stored; change detection stays unset until SetServices supplies it.
		/// </summary>
		public ProfitSplit(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
				// Arrays compare by reference, so assigning a new array with the same bytes still
				// counts as a change and raises both events.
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
		[Column("UID")]
		public Nullable<Guid> UID
		{
			get { return this._UID; }
			set
			{
				if(this._UID != value)
				{
					this.SendPropertyChanging();
					this._UID = value; 
					this.SendPropertyChanged("UID");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("LastModified",TypeName="datetime")]
		public DateTime LastModified
		{
			get { return this._LastModified; }
			set
			{
				if(this._LastModified != value)
				{
				    // Rejects values outside the SqlDateTime range before any event fires; for
				    // example, default(DateTime) is below SqlDateTime.MinValue and throws, unless
				    // the field already holds it, in which case the equality check skips
				    // validation.
				    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
						throw new HuxleyDataException(ExceptionCodes.HuxleyDataException, "Invalid Date", new object[] { value });
					this.SendPropertyChanging();
					this._LastModified = value; 
					this.SendPropertyChanged("LastModified");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("FiscalYear")]
		public int FiscalYear
		{
			get { return this._FiscalYear; }
			set
			{
				if(this._FiscalYear != value)
				{
					this.SendPropertyChanging();
					this._FiscalYear = value; 
					this.SendPropertyChanged("FiscalYear");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("LastFiscalMonth")]
		public int LastFiscalMonth
		{
			get { return this._LastFiscalMonth; }
			set
			{
				if(this._LastFiscalMonth != value)
				{
					this.SendPropertyChanging();
					this._LastFiscalMonth = value; 
					this.SendPropertyChanged("LastFiscalMonth");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("CompanyType")]
		public int CompanyType
		{
			get { return this._CompanyType; }
			set
			{
				if(this._CompanyType != value)
				{
					this.SendPropertyChanging();
					this._CompanyType = value; 
					this.SendPropertyChanged("CompanyType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		public ICollection<ProfitSplitAllocation> ProfitSplitAllocation
		{
			get
			{
                // The lazy loader may fill the field first, and the load invoker is then handed
                // whatever the field holds; with neither service set, this simply returns the
                // in-memory set.
                _LazyLoader?.Load(this, "ProfitSplitAllocation");
                _LoadInvoker?.Invoke(this._ProfitSplitAllocation);
                return this._ProfitSplitAllocation;
			}
			set 
			{ 
				// The new instance is stored as is; only a NotifyingHashSet gets this entity's
				// services injected, any other collection type is kept without them, and no change
				// events are raised here.
				this._ProfitSplitAllocation = value; 
				(value as NotifyingHashSet<ProfitSplitAllocation>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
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
				// Every property reuses the same empty-named args, so listeners learn that
				// something is changing but not which property.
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
		/// Raises PropertyChanging on this parent before pointing the added allocation back at it,
		/// which runs the allocation's ProfitSplit setter.
		/// </summary>
		void attach_ProfitSplitAllocation(ProfitSplitAllocation entity)
		{
			this.SendPropertyChanging();
			entity.ProfitSplit = this;
		}
		
		/// <summary>
		/// Clearing the back-reference goes through the allocation's ProfitSplit setter, which also
		/// resets its ProfitSplitRecordId to 0.
		/// </summary>
		void detach_ProfitSplitAllocation(ProfitSplitAllocation entity)
		{
			this.SendPropertyChanging();
			entity.ProfitSplit = null;
		}

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		/// <summary>
		/// Fills only the missing services, so ones passed to the constructor are kept and each
		/// factory is invoked only when its slot is null.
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
		/// After this, getters no longer lazy-load and setters no longer trigger change detection,
		/// but both events still fire.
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
		/// Writes the field directly, so resetting the key to 0 raises no events and triggers no
		/// change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{			
			this._RecordID = 0;			
		}

		/// <summary>
		/// Calling this() first gives the copy its own allocation set before CopyEntity runs
		/// against the source.
		/// </summary>
		protected ProfitSplit(ProfitSplit source) : this()
		{
			this.Copy(source);
		}
		protected void Copy(ProfitSplit other)
		{
			this.CopyEntity(other);
		}
		public IProfitSplit Clone()
		{
			return new ProfitSplit(this);
		}

        #region Special PSL Code

        public override int Id => RecordID;

        object ICloneable.Clone()
        {
            return Clone();
        }


        /// <summary>
        /// Plain casts between the stored int and the enum; the setter goes through CompanyType so
        /// events and change detection still fire.
        /// </summary>
        ProfitSplitCompanyType IProfitSplit.CompanyType
        {
            get => (ProfitSplitCompanyType) CompanyType;
            set => CompanyType = (int) value;
        }

        /// <summary>
        /// Null until OnLoaded runs, and only a snapshot, so later adds or removes on
        /// ProfitSplitAllocation are not reflected until OnLoaded is called again.
        /// </summary>
        public IList<IProfitSplitAllocation> ProfitSplitAllocations { get; private set; }
        
        /// <summary>
        /// Reading ProfitSplitAllocation here triggers the lazy loader, then copies the members
        /// that implement IProfitSplitAllocation into a new list.
        /// </summary>
        public void OnLoaded()
        {
            ProfitSplitAllocations 
                = ProfitSplitAllocation
                    .OfType<IProfitSplitAllocation>()
                    .ToList();
        }

        #endregion
    }
}
