/*
 * Maps one row of the NonFinancialInventoryEventLine table. It holds an item, an optional location
 * and job, a memo, a nullable unit count and a fixed discriminator, and it links to a parent
 * NonFinancialInventoryEvent both by id and by reference. Setters follow the parent entity's
 * pattern, with a precision check added on UnitCount. Navigation setters copy the referenced
 * entity's RealId into the matching key field. The parent setter keeps both sides in step: it
 * removes the line from the old parent's collection and adds it to the new one's. Explicit
 * interface members expose the same data and convert between nullable and non-nullable types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Common;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// There are no comments for VALNEVIK.Huxley.BusinessLayer.Entities.NonFinancialInventoryEventLine in the schema.
    /// </summary>
    [Serializable]
    [Table("NonFinancialInventoryEventLine")]
    public partial class NonFinancialInventoryEventLine : BusinessObject, IBusinessEntity, ISAPINonFinancialInventoryEventLine, IInventoryBasedEventLine, IDescriptionLine
    {
        #region Fields
        
        /// <summary>
        /// As this is an abstract/superclass, this field is 'protected'.
        /// </summary>
        protected int _RecordID;
        private byte[] _ChangeCtr;
        /// <summary>
        /// Parent key; it is 0 when no parent is set, which is what the NonFinancialInventoryEvent
        /// setter writes on null.
        /// </summary>
        private int _NonFinancialInventoryEventId;
        /// <summary>
        /// Non-nullable, so clearing Item stores 0 rather than null.
        /// </summary>
        private int _ItemId;
        private int? _LocationId;
        private int? _JobId;
        private string _Memo;
        /// <summary>
        /// Nullable here, while the decimal-typed interface members below read it with .Value.
        /// </summary>
        private decimal? _UnitCount;
        protected int _Type;
        
		/// <summary>
		/// Item, Job and Location references are not serialized, but the parent reference at
		/// _NonFinancialInventoryEvent is. A deserialized line therefore keeps its parent object
		/// but only the ids of the others.
		/// </summary>
		[NonSerialized]
		private Item _Item;
        
		[NonSerialized]
		private Job _Job;
        
		[NonSerialized]
		private Location _Location;
		private NonFinancialInventoryEvent _NonFinancialInventoryEvent;
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        #endregion


        #region Constructors

        /// <summary>
        /// Only nulls the references and sets the discriminator to 1; unlike the parent entity,
        /// there is no collection to create.
        /// </summary>
        public NonFinancialInventoryEventLine()
        {
            _Item = null;
            _Job = null;
            _Location = null;
            _NonFinancialInventoryEvent = null;
            _Type = 1;
        }

        /// <summary>
        /// Runs the parameterless constructor first; _ForceDetectChanges stays null until
        /// SetServices supplies it.
        /// </summary>
        public NonFinancialInventoryEventLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion


        #region Persistent Properties

        [Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
		{
            get { return _RecordID; }
            set
			{
                if (_RecordID != value)
                {
                    SendPropertyChanging();
					_RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
		{
            get { return _ChangeCtr; }
            set
			{
                // The comparison is by array reference, so a new array with the same bytes still
                // counts as a change.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
					_ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [Column("NonFinancialInventoryEventId")]
        public int NonFinancialInventoryEventId
		{
            get { return _NonFinancialInventoryEventId; }
            set
			{
                if (_NonFinancialInventoryEventId != value)
                {
                    SendPropertyChanging();
					_NonFinancialInventoryEventId = value;
                    SendPropertyChanged("NonFinancialInventoryEventId");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [Column("ItemId")]
        public int ItemId
		{
            get { return _ItemId; }
            set
			{
                if (_ItemId != value)
                {
                    SendPropertyChanging();
					_ItemId = value;
                    SendPropertyChanged("ItemId");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [Column("LocationId")]
        public int? LocationId
		{
            get { return _LocationId; }
            set
			{
                if (_LocationId != value)
                {
                    SendPropertyChanging();
					_LocationId = value;
                    SendPropertyChanged("LocationId");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [Column("JobId")]
        public int? JobId
		{
            get { return _JobId; }
            set
			{
                if (_JobId != value)
                {
                    SendPropertyChanging();
					_JobId = value;
                    SendPropertyChanged("JobId");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [StringLength(255)]
        [Column("Memo")]
        public string Memo
		{
            get { return _Memo; }
            set
			{
                if (_Memo != value)
                {
                    SendPropertyChanging();
					_Memo = value;
                    SendPropertyChanged("Memo");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [Column("UnitCount")]
        public decimal? UnitCount
		{
            get { return _UnitCount; }
            set
			{
                if (_UnitCount != value)
                {
                    // A null count skips validation. The conversion result is discarded; the call
                    // only serves to throw when the value does not fit precision 19, scale 6,
                    // which leaves 13 digits before the point, so 10000000000000 (14 digits) is
                    // rejected. Any exception is rewrapped as SqlDecimalPrecisionLoss before
                    // events fire or the field changes.
                    if (value.HasValue) 
                    {
                        try 
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal((decimal)value), 19, 6);
                        }
                        catch (Exception e) 
                        {
                            throw new HuxleyDataException(ExceptionCodes.SqlDecimalPrecisionLoss, e);
                        }
                    }

                    SendPropertyChanging();
					_UnitCount = value;
                    SendPropertyChanged("UnitCount");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [Column("Type")]
        public int Type
		{
            get { return _Type; }
            set
			{
				// As on the parent entity, only the current value is accepted and any other value
				// throws.
				if (_Type != value)
				{
                    throw new HuxleyDataException(ExceptionCodes.InvalidSubclassNameChange, "Invalid Discriminator Value", value);
                }
            }
        }

        #endregion


        #region Persistent Navigation Properties

        /// <summary>
        /// Private navigation; its setter keeps ItemId in step, but ItemId can be set on its own
        /// without touching this field.
        /// </summary>
        [Mapped]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private Item Item
		{
            get
            {
                // Lets EF Core load the navigation if it is not yet loaded, then passes the field
                // to the load invoker.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "Item");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_Item);

                return _Item;
            }
            set
			{
                if (!ReferenceEquals(_Item, value))
                {
                    SendPropertyChanging();
                    
                    _Item = value;
                    SendPropertyChanged("Item");

                    // Writes the field directly, so no ItemId event fires. A null item yields 0
                    // because the key is not nullable, whereas Job and Location fall back to null.
                    if (value != null)
                        _ItemId = ((IEntityServices) value).RealId;
                    else
                        _ItemId = 0;

                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private Job Job
		{
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "Job");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_Job);

                return _Job;
            }
            set
			{
                if (!ReferenceEquals(_Job, value))
                {
                    SendPropertyChanging();
                    
                    _Job = value;
                    SendPropertyChanged("Job");

                    if (value != null)
                        _JobId = ((IEntityServices) value).RealId;
                    else
                        _JobId = null;

                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private Location Location
		{
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "Location");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_Location);

                return _Location;
            }
            set
			{
                if (!ReferenceEquals(_Location, value))
                {
                    SendPropertyChanging();
                    
                    _Location = value;
                    SendPropertyChanged("Location");

                    if (value != null)
                        _LocationId = ((IEntityServices) value).RealId;
                    else
                        _LocationId = null;

                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public NonFinancialInventoryEvent NonFinancialInventoryEvent
		{
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "NonFinancialInventoryEvent");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_NonFinancialInventoryEvent);

                return _NonFinancialInventoryEvent;
            }
            set
            {
                // Keeps the old parent so it can still be reached after the field is cleared.
                var entity = _NonFinancialInventoryEvent;
				if (!ReferenceEquals(entity, value))
				{
                    SendPropertyChanging();
                    
		            if (entity != null) {
			            // The field is cleared before Remove. If the old parent's detach callback
			            // sets this property to null, the reference check above finds nothing to
			            // do and the recursion ends.
			            _NonFinancialInventoryEvent = null;
			            entity.NonFinancialInventoryEventLine.Remove(this);
					}
					
                    // Stored before Add for the same reason: a callback that assigns this parent
                    // again sees the same reference and returns at once.
                    _NonFinancialInventoryEvent = value;

					if (value != null)
					{
						value.NonFinancialInventoryEventLine.Add(this);
						// Copied from the parent's RealId at the time of assignment; the int is a
						// snapshot and does not follow later changes to the parent's key.
						_NonFinancialInventoryEventId = ((IEntityServices) value).RealId;
					}
					else
					{
                        _NonFinancialInventoryEventId = 0;
					}

                    // Unlike the other setters, the changed event comes after both collections and
                    // the id are updated, and the id change raises no event of its own.
                    SendPropertyChanged("NonFinancialInventoryEvent");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		#endregion
		
		
		#region IEntityServices Members
        
        /// <summary>
        /// Returns the raw key field, the same value Id reads through RecordID.
        /// </summary>
        int IEntityServices.RealId 
		{
            get { return _RecordID; }
		}
		#endregion


        #region INotifyPropertyChanged Members

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared changing arguments with an empty name, so handlers cannot tell which property is
        /// changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        protected virtual void SendPropertyChanging() 
		{
            if (PropertyChanging != null)
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(String propertyName) 
		{
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

		#endregion


        #region Services
        /// <summary>
        /// Each factory is called only while its service is still null; existing services are kept.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// Afterwards, navigation getters skip loading and change detection does nothing until
        /// SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
                _ForceDetectChanges.ForceDetectChanges();
        }

        /// <summary>
        /// Writes the key directly, with no events and no change-detection call.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
        #endregion
        // Copy Constructors


        #region INonFinancialInventoryEventLine Members

       int? INonFinancialInventoryEventLine.ItemId
        {
            // The getter always returns a value and never null, since ItemId is an int; setting
            // null throws InvalidOperationException from .Value.
            get { return new int?(ItemId); }
            set { ItemId = value.Value; }
        }

        int? INonFinancialInventoryEventLine.LocationId
        {
            get { return LocationId; }
            set { LocationId = value; }
        }

        decimal INonFinancialInventoryEventLine.UnitCount 
        { 
            // The getter throws InvalidOperationException when UnitCount is null; the setter
            // converts to decimal? and runs the precision check.
            get { return UnitCount.Value; } 
            set { UnitCount = value; }
        }

        void INonFinancialInventoryEventLine.Reverse()
        {
            // Routes to the public virtual Reverse, so an override also applies through the
            // interface.
            Reverse();
        }

        #endregion


        #region Clone & Copy Operations

        protected NonFinancialInventoryEventLine(NonFinancialInventoryEventLine source)
            : this() 
        { 
            // this() has already nulled the references and set the discriminator; CopyEntity then
            // fills this instance from the source.
            Copy(source); 
        }

        public override int Id
		{	 
			get	
			{
				return RecordID;
			}	
        }

        public ISAPINonFinancialInventoryEventLine Clone()
        {
           // The copy is made by the protected copy constructor and returned as the interface
           // type.
           return new NonFinancialInventoryEventLine(this);
        }
        #endregion

        /// <summary>
        /// Public here, while the parent entity's Copy is protected; both delegate to CopyEntity.
        /// </summary>
        public void Copy(NonFinancialInventoryEventLine source)
        {
            CopyEntity(source);
        }

        #region PARTIAL
        /// <summary>
        /// Alias for Memo under IDescriptionLine; Memo's change check and events apply.
        /// </summary>
        public string Description
        {
            get
            {
                return Memo;
            }

            set
            {
                Memo = value;
            }
        }

        /// <summary>
        /// Same conversions as the INonFinancialInventoryEventLine member: the getter never returns
        /// null, and a null assignment throws.
        /// </summary>
        int? IInventoryBasedEventLine.ItemId
        {
            get { return new int?(ItemId); }
            set { ItemId = value.Value; }
        }

        decimal IInventoryBasedEventLine.UnitCount
        {
            // Reads through the INonFinancialInventoryEventLine member, so a null count throws
            // here too.
            get { return ((INonFinancialInventoryEventLine)this).UnitCount; }
            set { UnitCount = value; }
        }

        /// <summary>
        /// Negates the unit count; a null count stays null.
        /// </summary>
        public virtual void Reverse()
        {
            // Lifted unary minus on decimal?. The result goes through the UnitCount setter, so a
            // reversal raises change events and passes the precision check like any other
            // assignment; 2.5 becomes -2.5.
            UnitCount = -UnitCount;
        }

        /// <summary>
        /// Lists the discriminator values 1, 2 and 3; this class's constructor sets 1.
        /// </summary>
        [NonSerialized]
        public static System.Collections.Generic.IEnumerable<int> NonFinancialInventoryEventLine_TypeIds = new System.Collections.Generic.List<int>()
        {
            1,
            2,
            3,
        };

        #endregion

    }

}
