namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Data.SqlTypes;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.API.Core;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel;
    /// <summary>Entity class which represents the entity 'TimeBillingTaskRegister'.<br/><br/></summary>
    /// <remarks>Generated on 24/07/2024 03:30:49.<br/>
    /// Model: HuxleyModel. Template: SelfServicingPOCOsEFCL, version 7 by Solutions Design.</remarks>
    [Serializable, Table("TimeBillingTaskRegister")]
    public class TimeBillingTaskRegister : DatabaseEntityBase, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ICloneable<TimeBillingTaskRegister>
    {
        #region Class Member Declarations
        /// <summary>
        /// One row holds a single month's units, sales and cost of sales for the parent record that
        /// TimeBillingTaskRegistersId points to; RecordID is set by the database on insert.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _TimeBillingTaskRegistersId;
        private decimal _Units;
        private decimal _Sales;
        private decimal _CostOfSales;
        private int _Month;
        private TimeBillingTaskRegisters _TimeBillingTaskRegisters;
/// <summary>
/// These three services are NonSerialized, so a deserialized copy has none of them until
/// SetServices is called; until then the navigation getter loads nothing and setters do not trigger
/// change detection.
/// </summary>
[NonSerialized] protected ILazyLoader _LazyLoader;
[NonSerialized] protected ILoadInvoker _LoadInvoker;
[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

        #endregion

        /// <summary>Initializes a new instance of the <see cref="TimeBillingTaskRegister"/> class.</summary>
        public TimeBillingTaskRegister()
        {
            // The parent link starts empty, so a new row belongs to no parent until it is added to
            // a parent's collection or the navigation property is set.
            _TimeBillingTaskRegisters = null;
        }
        /// <summary>
        /// Used when the context builds the entity with lazy loading; the parameterless constructor
        /// runs first, so the parent link is still null when the loaders are stored.
        /// </summary>
        public TimeBillingTaskRegister(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
        }

        

        #region Class Property Declarations
        /// <summary>Gets or sets the RecordID field. 
        /// The mapped column has IDENTITY/AUTOINCREMENT set to true.<br/><br/></summary>
        /// <remarks>Mapped onto the 'RecordID' field in the 'TimeBillingTaskRegister' table.<br/><br/></remarks>
        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Key()]
        [Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                // Assigning the same value is a no-op, so no change events are raised and no
                // change detection is forced.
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
        /// <remarks>Mapped onto the 'ChangeCtr' field in the 'TimeBillingTaskRegister' table.<br/><br/></remarks>
        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // This compares array references, not contents, so an equal but separate byte
                // array still counts as a change and raises events.
                if(_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
    
        /// <summary>Gets or sets the TimeBillingTaskRegistersId field. 
        /// Mapped field is a foreign key field.<br/><br/></summary>
        /// <remarks>Mapped onto the 'TimeBillingTaskRegistersId' field in the 'TimeBillingTaskRegister' table.<br/><br/></remarks>
        [MappedAttribute]
        [Column("TimeBillingTaskRegistersId")]
        public int TimeBillingTaskRegistersId
        {
            get { return _TimeBillingTaskRegistersId; }
            set
            {
                if(_TimeBillingTaskRegistersId != value)
                {
                    SendPropertyChanging();
                    _TimeBillingTaskRegistersId = value;
                    SendPropertyChanged("TimeBillingTaskRegistersId");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
    
        /// <summary>Gets or sets the Units field.<br/><br/></summary>
        /// <remarks>Mapped onto the 'Units' field in the 'TimeBillingTaskRegister' table.<br/><br/></remarks>
        /// <exception cref="HuxleyDataException">When trying to set the value property to a value that is not within the Precision 19 and Scale 6 range.</exception>
        [MappedAttribute]
        [Column("Units")]
        public decimal Units
        {
            get { return _Units; }
            set
            {
                if(_Units != value)
                {
                    try
                    {
                        // The result is discarded; the call only checks that the value fits
                        // precision 19, scale 6, i.e. at most 13 digits before the point. For
                        // example 1234567890123.5 passes and 12345678901234 is rejected.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch(Exception exception)
                    {
				        // Any failure of the range check is rethrown with the data layer's
				        // out-of-range code, and the field keeps its old value because the
				        // assignment below is never reached.
				        throw new HuxleyDataException(ExceptionCodes.decimalOutofRange_Constraint, exception);
                    }
                    SendPropertyChanging();
                    _Units = value;
                    SendPropertyChanged("Units");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
    
        /// <summary>Gets or sets the Sales field.<br/><br/></summary>
        /// <remarks>Mapped onto the 'Sales' field in the 'TimeBillingTaskRegister' table.<br/><br/></remarks>
        /// <exception cref="HuxleyDataException">When trying to set the value property to a value that is not within the Precision 19 and Scale 6 range.</exception>
        [MappedAttribute]
        [Column("Sales")]
        public decimal Sales
        {
            get { return _Sales; }
            set
            {
                if(_Sales != value)
                {
                    try
                    {
                        // Same precision 19, scale 6 check as Units; a failing value throws before
                        // any change event is raised.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch(Exception exception)
                    {
				        throw new HuxleyDataException(ExceptionCodes.decimalOutofRange_Constraint, exception);
                    }
                    SendPropertyChanging();
                    _Sales = value;
                    SendPropertyChanged("Sales");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
    
        /// <summary>Gets or sets the CostOfSales field.<br/><br/></summary>
        /// <remarks>Mapped onto the 'CostOfSales' field in the 'TimeBillingTaskRegister' table.<br/><br/></remarks>
        /// <exception cref="HuxleyDataException">When trying to set the value property to a value that is not within the Precision 19 and Scale 6 range.</exception>
        [MappedAttribute]
        [Column("CostOfSales")]
        public decimal CostOfSales
        {
            get { return _CostOfSales; }
            set
            {
                if(_CostOfSales != value)
                {
                    try
                    {
                        // Same precision 19, scale 6 check as Units; a failing value throws before
                        // any change event is raised.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch(Exception exception)
                    {
				        throw new HuxleyDataException(ExceptionCodes.decimalOutofRange_Constraint, exception);
                    }
                    SendPropertyChanging();
                    _CostOfSales = value;
                    SendPropertyChanged("CostOfSales");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
    
        /// <summary>Gets or sets the Month field.<br/><br/></summary>
        /// <remarks>Mapped onto the 'Month' field in the 'TimeBillingTaskRegister' table.<br/><br/></remarks>
        [MappedAttribute]
        [Column("Month")]
        public int Month
        {
            get { return _Month; }
            set
            {
                // Month accepts any int; no range is checked here.
                if(_Month != value)
                {
                    SendPropertyChanging();
                    _Month = value;
                    SendPropertyChanged("Month");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>Gets or sets related TimeBillingTaskRegisters entity.<br/><br/></summary>
        /// <remarks>Mapped onto the 'TimeBillingTaskRegisters' navigation property on the 'TimeBillingTaskRegister' table.<br/><br/></remarks>
        [MappedAttribute]
        public TimeBillingTaskRegisters TimeBillingTaskRegisters
        {
            get 
            {
				// Each read may first ask the lazy loader to fill the parent, so reading this
				// property can hit the database when services are attached.
				_LazyLoader?.Load(this, "TimeBillingTaskRegisters");
				_LoadInvoker?.Invoke(_TimeBillingTaskRegisters);
                return _TimeBillingTaskRegisters;
            }
            set
            {
                TimeBillingTaskRegisters previousValue = _TimeBillingTaskRegisters;
                
                // The cast to object forces a reference comparison, so replacing the parent with
                // an equal but separate instance still counts as a change.
                if((object)previousValue != value)
                {
		            SendPropertyChanging();
                    if(previousValue != null)
                    {
            			// because the exisiting value is about to be replaced, we need to tell it to remove
            			// this instance from it's collection otherwise it will still contain a reference to this object.
						_TimeBillingTaskRegisters = null;
						// The field is cleared before Remove so that the parent's detach callback,
						// which sets this property back to null, finds nothing left to change and
						// does not recurse.
						previousValue.TimeBillingTaskRegister.Remove(this);
                    }
				   	// The field is set before Add so that the parent's attach callback finds the
				   	// property already equal to the parent and stops instead of looping.
				   	_TimeBillingTaskRegisters = value;
                    if(value != null)
                    {
                        value.TimeBillingTaskRegister.Add(this);
                        // The key is copied from the parent's RecordID, which is 0 until the
                        // parent is saved; for an unsaved parent, the key is filled when the
                        // context saves.
                        _TimeBillingTaskRegistersId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the parent also zeroes the foreign key, so an orphaned row
                        // carries key 0.
                        _TimeBillingTaskRegistersId = 0;
                    }
					SendPropertyChanged("TimeBillingTaskRegisters");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
    
        #endregion
        #region Included code
        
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
                // One shared argument with an empty property name is passed for every change, so
                // listeners learn only that something is changing, not which property.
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

        #region IEntityServices Members
        int IEntityServices.RealId { get {	return _RecordID;	} }
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each service is set only if it is still missing, so calling this again never
			// replaces services that are already attached.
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
		/// <summary>
		/// After this the entity stops lazy loading and stops forcing change detection until
		/// SetServices is called again.
		/// </summary>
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
			// Only the key is zeroed, so that the entity can be saved as a new row; the foreign
			// key and values are kept.
			_RecordID = 0;
		}
        #endregion

        #region Cloning Overrides

        /// <summary>
        ///     Protected constructor used to create a Clone
        /// </summary>
        /// <param name="source">
        ///     The source instance to copy from
        /// </param>
        protected TimeBillingTaskRegister(TimeBillingTaskRegister source) : this()
        {
            // Copying is done by the base class's CopyEntity; the parameterless constructor runs
            // first, so the clone starts with no parent and no services.
            Copy(source);
        }

        /// <summary>
        /// Copies the specified source.
        /// </summary>
        /// <param name="other">The source.</param>
        protected void Copy(TimeBillingTaskRegister other)
        {
            base.CopyEntity(other);
        }

        /// <summary>
        /// Gets the clone.
        /// </summary>
        public TimeBillingTaskRegister Clone()
        {
            return new TimeBillingTaskRegister(this);
        }

        #endregion
    }
}
