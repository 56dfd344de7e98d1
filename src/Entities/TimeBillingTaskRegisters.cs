namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.TimeBilling;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.API.Services.TimeBilling;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Services.API.TimeBilling;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel;
    /// <summary>Entity class which represents the entity 'TimeBillingTaskRegisters'.<br/><br/></summary>
    /// <remarks>Generated on 24/07/2024 03:30:49.<br/>
    /// Model: HuxleyModel. Template: SelfServicingPOCOsEFCL, version 7 by Solutions Design.</remarks>
	[Serializable, Table("TimeBillingTaskRegisters")]
    public class TimeBillingTaskRegisters : RegistersBase<VALNEVIK.Huxley.API.ValueObjects.ITimeBillingTaskRegister, VALNEVIK.Huxley.BusinessLayer.ValueObjects.TimeBillingTaskRegisterVO, VALNEVIK.Huxley.BusinessLayer.Entities.TimeBillingTaskRegister>, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPITimeBillingTaskRegisters, ITimeBillingTaskRegisters, IPeriodicValue<TimeBillingTaskRegistersKey>, ICloneable<ISAPITimeBillingTaskRegisters>
    {
        #region Class Member Declarations
        /// <summary>
        /// A parent record holds one task's figures for one year; its monthly rows are kept in
        /// _TimeBillingTaskRegister.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _TimeBillingTaskId;
        private int _Year;
        [NonSerialized] private Activity _Activity;
        private ICollection<TimeBillingTaskRegister> _TimeBillingTaskRegister;
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Cached by GetKey the first time it is called; later changes to Year or TimeBillingTaskId
		/// do not refresh it.
		/// </summary>
		private TimeBillingTaskRegistersKey _registerKey;
		#endregion
 
		/// <summary>Method which is called after Create (OnCreated) which can be implemented in the partial class</summary>
		private void OnCreated()
		{
			// subscribe to change events in order to send events for properties on the subtype
			PropertyChanged += OnPropertyChangedEvent;
			// These delegates give the shared base class access to this entity's rows and to the
			// mappers between value objects and rows; the save-preparation methods below depend on
			// them.
			_dataEntityGetter = () => TimeBillingTaskRegister;
			_dataEntityToValueObjectTransform = (t) => TimeBillingTaskRegisterMappers.CreateValueObject(t);
			_voToDataEntityTransform = (r) => TimeBillingTaskRegisterMappers.CreateDataEntity(r);
			_voToDataEntityMapper = (r,t) => TimeBillingTaskRegisterMappers.TransformValueObjectToDataEntity(r,t);
		}

        /// <summary>Initializes a new instance of the <see cref="TimeBillingTaskRegisters"/> class.</summary>
        public TimeBillingTaskRegisters()
        {
			_Activity = null;
			// The collection calls attach and detach as rows are added or removed, so each row's
			// parent link always tracks the collection.
			_TimeBillingTaskRegister = new NotifyingHashSet<TimeBillingTaskRegister>(this, attach_TimeBillingTaskRegister, detach_TimeBillingTaskRegister);
			// OnCreated runs last, after the collection exists, because _dataEntityGetter reads
			// that collection.
			OnCreated();
        }
        public TimeBillingTaskRegisters(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
        }

        
        #region Class Property Declarations
        /// <summary>Gets or sets the RecordID field. 
        /// The mapped column has IDENTITY/AUTOINCREMENT set to true.<br/><br/></summary>
        /// <remarks>Mapped onto the 'RecordID' field in the 'TimeBillingTaskRegisters' table.<br/><br/></remarks>
        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Key()]
        [Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                if(_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
    
        /// <summary>Gets or sets the ChangeCtr field.<br/><br/></summary>
        /// <remarks>Mapped onto the 'ChangeCtr' field in the 'TimeBillingTaskRegisters' table.<br/><br/></remarks>
        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                if(_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
    
        /// <summary>Gets or sets the TimeBillingTaskId field. 
        /// Mapped field is a foreign key field.<br/><br/></summary>
        /// <remarks>Mapped onto the 'TimeBillingTaskId' field in the 'TimeBillingTaskRegisters' table.<br/><br/></remarks>
        [MappedAttribute]
        [Column("TimeBillingTaskId")]
        public int TimeBillingTaskId
        {
            get { return _TimeBillingTaskId; }
            set
            {
                if(_TimeBillingTaskId != value)
                {
                    SendPropertyChanging();
                    _TimeBillingTaskId = value;
                    SendPropertyChanged("TimeBillingTaskId");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
    
        /// <summary>Gets or sets the Year field.<br/><br/></summary>
        /// <remarks>Mapped onto the 'Year' field in the 'TimeBillingTaskRegisters' table.<br/><br/></remarks>
        [MappedAttribute]
        [Column("Year")]
        public int Year
        {
            get { return _Year; }
            set
            {
                if(_Year != value)
                {
                    SendPropertyChanging();
                    _Year = value;
                    SendPropertyChanged("Year");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>Gets or sets related Activity entity.<br/><br/></summary>
        /// <remarks>Mapped onto the 'TimeBillingTask' navigation property on the 'TimeBillingTaskRegisters' table.<br/><br/></remarks>
        [MappedAttribute]
        private Activity Activity
        {
            get 
            {
				_LazyLoader?.Load(this, "Activity");
				_LoadInvoker?.Invoke(_Activity);
                return _Activity;
            }
            set
            {
                Activity previousValue = _Activity;
                
                if((object)previousValue != value)
                {
		            SendPropertyChanging();
                    if(previousValue != null)
                    {
            			// because the exisiting value is about to be replaced, we need to tell it to remove
            			// this instance from it's collection otherwise it will still contain a reference to this object.
						_Activity = null;
						// The field is cleared before Remove so that the activity's own callbacks
						// see no parent left and stop instead of recursing.
						previousValue.TimeBillingTaskRegisters.Remove(this);
                    }
				   	_Activity = value;
                    if(value != null)
                    {
                        value.TimeBillingTaskRegisters.Add(this);
                        // The key is copied from the activity's RecordID, which is 0 while the
                        // activity is unsaved.
                        _TimeBillingTaskId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _TimeBillingTaskId = 0;
                    }
					SendPropertyChanged("Activity");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>Gets or sets the related TimeBillingTaskRegister entities.<br/><br/></summary>
        /// <remarks>Mapped onto the 'TimeBillingTaskRegister' navigation property on the 'TimeBillingTaskRegisters' table.<br/><br/></remarks>
        [MappedAttribute]
        public ICollection<TimeBillingTaskRegister> TimeBillingTaskRegister
        {
            get 
            {
				_LazyLoader?.Load(this, "TimeBillingTaskRegister");
				_LoadInvoker?.Invoke(_TimeBillingTaskRegister);
                return _TimeBillingTaskRegister;
            }
            set
            {
                // A replacement collection is taken as it is; only a NotifyingHashSet gets this
                // entity's services, so any other collection type does not keep row parent links
                // in sync.
                _TimeBillingTaskRegister = value;
				(value as NotifyingHashSet<TimeBillingTaskRegister>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
            }
        }
    
        #endregion
        #region INotifyPropertyChanging Members
        /// <summary>Occurs when a property value is changing.<br/><br/></summary>
        [field:NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>Raises the <see cref="PropertyChanging"/> event.</summary>
        protected virtual void SendPropertyChanging() 
        {
            if(PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>Occurs when a property value has changed.<br/><br/></summary>
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises the <see cref="PropertyChanged"/> event.</summary>
        /// <param name="propertyName">The property that has changed.</param>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
		#region Collection event handling
		/// <summary>Called when an unsubscription of an instance from the collection.</summary>
		///<param name="entity">The entity.</param>
		private void detach_TimeBillingTaskRegister(TimeBillingTaskRegister entity)
		{
			SendPropertyChanging();
			// Setting the row's parent to null also zeroes its foreign key; the row's setter sees
			// the parent already removed and does not call Remove again.
			entity.TimeBillingTaskRegisters = null;
		}

		/// <summary>Called when a subscription of an instance to the collection.</summary>
		///<param name="entity">The entity.</param>
		private void attach_TimeBillingTaskRegister(TimeBillingTaskRegister entity)
		{
			SendPropertyChanging();
			// The row's setter removes it from any earlier parent and adds it here; the add is a
			// no-op because the hash set already holds it.
			entity.TimeBillingTaskRegisters = this;
		}
        #endregion
        #region IEntityServices Members
        int IEntityServices.RealId { get {	return _RecordID;	} }
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if(_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}	

			if(_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
      
			if(_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		void IEntityServices.ForceDetectChanges()
		{
			if(_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
        #endregion

		#region Included code
		/// <summary>Initializes a new instance for the given year and task.</summary>
		public TimeBillingTaskRegisters(int year, int timeBillingTaskId) : this()
		{
			Year = year;
			TimeBillingTaskId = timeBillingTaskId;
		}

		/// <summary>Initializes a new instance for the given year and task with the given registers.</summary>
		public TimeBillingTaskRegisters(int year, int timeBillingTaskId, IEnumerable<VALNEVIK.Huxley.API.ValueObjects.ITimeBillingTaskRegister> registers) : this()
		{
			Year = year;
			TimeBillingTaskId = timeBillingTaskId;
			// Each incoming register is copied into a new value object, so later changes to the
			// caller's objects do not reach this entity; rows are only built from them at insert.
			_registers = registers
				.Select(r => new TimeBillingTaskRegisterVO(r.Units, r.Sales, r.CostOfSales, r.Month))
				.Cast<VALNEVIK.Huxley.API.ValueObjects.ITimeBillingTaskRegister>()
				.ToList();
		}
		#endregion

		#region IPeriodicValue Members
		public TimeBillingTaskRegistersKey GetKey()
		{
			// The key is built once and then reused; see _registerKey.
			if(_registerKey != null)
			{
				return _registerKey;
			}
			
			_registerKey = new TimeBillingTaskRegistersKey
				(Year,TimeBillingTaskId);
				
			return _registerKey;
		}
		#endregion	
		
		#region Id
		/// <summary>The Id of the entity instance.</summary>
		public override int Id
		{
			get	{ return this.RecordID; }
		}
		#endregion
		
		#region Cloning Overrides

        /// <summary>
        ///     Protected constructor used to create a Clone
        /// </summary>
        /// <param name="source">
        ///     The source instance to copy from
        /// </param>
        protected TimeBillingTaskRegisters(TimeBillingTaskRegisters source) : this()
        {
            Copy(source);
        }

        /// <summary>
        ///     Returns a clone of this instance
        /// </summary>
        public ISAPITimeBillingTaskRegisters Clone()
        {
            return new TimeBillingTaskRegisters(this);
        }

        #endregion

		#region DataInstanceState

		/// <summary>
		/// Prepares the specified entity for insert, including setting any
		/// properties which are required to be set for an insert to suceed.
		/// </summary>
		public override void PrepareForInsert()
		{
		 	base.PrepareForInsert();
			// Rows are created after the base preparation, from the value objects held in
			// _registers.
			CreateRegisterDataEntities();
		}

		/// <summary>
		/// Create register data entities for each value object in '_registers'.
		/// </summary> 
		private void CreateRegisterDataEntities()
		{
			// note : if data entities already exist, override them with regard
			// to values for returned value objects (i.e. Id value). Should not get to 
			// this state
			if (_dataEntityGetter().Any())
            {
               // Rows are matched to value objects by position. This relies on the row collection
               // and Registers having the same order and at least as many rows as value objects,
               // or ElementAt throws.
               for (var i = 0; i < Registers.Count(); i++)
               {
                  _voToDataEntityMapper(Registers.ElementAt(i), _dataEntityGetter().ElementAt(i));
               }
            }
            else  // create new .. the usual path
                {
                   // Every value object in _registers becomes a new row, and adding it to the
                   // collection also links the row to this parent.
                   _dataEntityGetter().AddRange(_registers.Select(r => _voToDataEntityTransform(r))); 
                }
		}
		/// <summary>
		/// Prepares the specified entity object for update, including setting any
		/// properties which are required to be set for an update to succeed.
		/// </summary>
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();

		    // Existing rows are overwritten in order from Registers; pairing is by position, not
		    // by Month, so both sequences must line up.
		    for (var i = 0; i < Registers.Count(); i++)
		    {
		        _voToDataEntityMapper(Registers.ElementAt(i), _dataEntityGetter().ElementAt(i));
		    }
		}

		/// <summary>
		///     Returns a list of entities that are to be deleted
		/// </summary>
		/// <returns>Type <see cref="IChangeList{IPersistable}" /> </returns>
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			// The parent is listed first and then all its monthly rows, so everything is deleted
			// together; reading the collection may lazy-load the rows first.
			var changeList = new List<IPersistable> {this};
			changeList.AddRange(TimeBillingTaskRegister.Cast<IPersistable>());
			return new ChangeList<IPersistable>(null, changeList);
		}
		
		#endregion		
    }
}
