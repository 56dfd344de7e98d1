/*
 * Models one named property row of a draft entity in the DraftEntityProperty table, with a Type
 * discriminator that is fixed once the object exists (6 for this base class). Mapped setters raise
 * PropertyChanging and PropertyChanged only on a real change, then ask an injected service to
 * detect changes. CreateEventProperty picks a derived type from the runtime type of a value, and
 * CreateFromDynamic copies columns from a dynamic record into the backing fields without raising
 * events. The DraftEntity navigation keeps the parent's collection and DraftEntityId in step. The
 * lazy loader, load invoker and change detector are attached through SetServices and dropped
 * through ClearServices.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable()]
    [global::System.ComponentModel.DataAnnotations.Schema.Table(@"DraftEntityProperty")]
    #pragma warning disable 1591
    public class DraftEntityProperty : DatabaseEntityBase, ICloneable<DraftEntityProperty>, VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase, ICloneable<VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase>, VALNEVIK.Huxley.API.Entities.IDraftEntityProperty, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, IEntityServices
    #pragma warning restore 1591
    {
    	#region Properties
    	
    	#pragma warning disable 1591
    	
        protected int _RecordID;
        private byte[] _ChangeCtr;
        private int _DraftEntityId;
        private string _Name;
        /// <summary>
        /// Protected so derived types can assign their own discriminator, since the public Type
        /// setter refuses any change.
        /// </summary>
        protected int _Type;
        private long? _ValueLong;
    	
    	[global::System.NonSerialized]
    	public static global::System.Collections.Generic.IEnumerable<int> DraftEntityProperty_TypeIds = new global::System.Collections.Generic.List<int>
    	{
    		1, 
    		2, 
    		3, 
    		4, 
    		5, 
    		6    	};
    
    	#pragma warning restore 1591
    
    	#endregion

    	/// <summary>
    	/// Forwards to the virtual Clone, so cloning a plain DraftEntityProperty through
    	/// IDataPropertyBase throws as well.
    	/// </summary>
    	VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase ICloneable<global::VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase>.Clone() =>
    	    this.Clone();
    
    	/// <summary>
    	/// The base version always throws InvalidOperationException, so only an overriding type can
    	/// be cloned.
    	/// </summary>
    	public virtual DraftEntityProperty Clone() => throw new InvalidOperationException("Don't call this base version!");

    	/// <summary>
    	/// Creates the event property because we haven't the discriminator to do this
    	/// </summary>
    	public static DraftEntityProperty CreateEventProperty(string name, PropertyObject prop)
        {
            // Null is returned when the name is null or empty, when prop is null, or when its
            // value is null.
            if (string.IsNullOrEmpty(name) || prop == null || prop.Value == null)
            {
                return null;
            }
    
            // Matching uses the exact runtime type, so any other value type falls through to the
            // null at the end; for example, a boxed long 5 or a float 1.5f yields null.
            if (prop.Value.GetType() == typeof(int))
            {
                return new DraftEntityPropertyInt(name, prop.ToInt());
            }
            if (prop.Value.GetType() == typeof(bool))
            {
                return new DraftEntityPropertyBool(name, prop.ToBool());
            }
            if (prop.Value.GetType() == typeof(string))
            {
                return new DraftEntiyyPropertyString(name, prop.ToString());
            }
            if (prop.Value.GetType() == typeof(double))
            {
                return new DraftEntityPropertyFloat(name, prop.ToDouble());
            }
            if (prop.Value.GetType() == typeof(DateTime))
            {
                return new DraftEntityPropertyDateTime(name, prop.ToDateTime());
            }
    
            return null;
        }

        /// <summary>
        /// Writes straight into the backing fields, so no change events fire, no change detection
        /// runs, and the Type setter's check is bypassed; the same instance passed in is returned.
        /// </summary>
        protected static DraftEntityProperty CreateFromDynamic(dynamic draftEntityProperty, DraftEntityProperty prop)
        {
            prop._DraftEntityId = draftEntityProperty.DraftEntityId;
            prop._ChangeCtr = draftEntityProperty.ChangeCtr;
            prop._Name = draftEntityProperty.Name;
            prop._RecordID = draftEntityProperty.RecordID;
            prop._ValueLong = draftEntityProperty.ValueLong;
            // The record's discriminator replaces the default set by the constructor, e.g. a
            // record with Type 3 gives an object whose Type is 3 even though it is a base
            // instance.
            prop._Type = draftEntityProperty.Type;
            return prop;
        }

        public static DraftEntityProperty CreateFromDynamic(dynamic draftEntityProperty)
        {
            // A base instance is created here, so the result cannot be cloned regardless of the
            // record's Type.
            DraftEntityProperty prop = new DraftEntityProperty();
    
            prop = CreateFromDynamic(draftEntityProperty, prop);
    
            prop._ValueLong = draftEntityProperty.ValueLong;
    
            return prop;
        }

    	#region Navigation Properties
    	
    	public DraftEntityProperty() : base()
    	{
    		// Starts with no parent; its id stays 0 until set.
    		_DraftEntity = null;
    		// Discriminator for the base type; derived types are expected to use other values from
    		// DraftEntityProperty_TypeIds.
    		_Type = 6;
    	}
    	
    	/// <summary>
    	/// Chains to the parameterless constructor first so the discriminator default is set before
    	/// the loaders are stored; the change detector is not supplied here and stays null until
    	/// SetServices runs.
    	/// </summary>
    	public DraftEntityProperty(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker): this()
    	{
    		this._LazyLoader = lazyLoader;
    		this._LoadInvoker = loadInvoker;
    	}
    
    	#pragma warning disable 1591
    	
    	/// <summary>
    	/// The RecordID property
    	/// </summary>
    	[global::System.ComponentModel.DataAnnotations.Schema.Column(@"RecordID")]
    	[global::System.ComponentModel.DataAnnotations.Key]
    	[Mapped()]
    	public int RecordID
    	{
    		get
    		{
    			return this._RecordID;
    		}
    		set
    		{
    			// Events fire only when the value differs: PropertyChanging before the write,
    			// PropertyChanged after it, then change detection, which does nothing until a
    			// detector is attached.
    			if (this._RecordID != value)
    			{
    				this.SendPropertyChanging();
    				this._RecordID = value;
    				this.SendPropertyChanged("RecordID");
    				((IEntityServices)this).ForceDetectChanges();
    			}
    		}
    	}
    
    	/// <summary>
    	/// The ChangeCtr property
    	/// </summary>
    	[global::System.ComponentModel.DataAnnotations.Timestamp]
    	[global::System.ComponentModel.DataAnnotations.Schema.Column(@"ChangeCtr")]
    	[Mapped()]
    	public byte[] ChangeCtr
    	{
    		get
    		{
    			return this._ChangeCtr;
    		}
    		set
    		{
    			// Arrays are compared by reference, so assigning an equal but distinct array still
    			// raises both events.
    			if (this._ChangeCtr != value)
    			{
    				this.SendPropertyChanging();
    				this._ChangeCtr = value;
    				this.SendPropertyChanged("ChangeCtr");
    				((IEntityServices)this).ForceDetectChanges();
    			}
    		}
    	}
    
    	/// <summary>
    	/// The DraftEntityId property
    	/// </summary>
    	[global::System.ComponentModel.DataAnnotations.Schema.Column(@"DraftEntityId")]
    	[Mapped()]
    	public int DraftEntityId
    	{
    		get
    		{
    			return this._DraftEntityId;
    		}
    		set
    		{
    			if (this._DraftEntityId != value)
    			{
    				this.SendPropertyChanging();
    				this._DraftEntityId = value;
    				this.SendPropertyChanged("DraftEntityId");
    				((IEntityServices)this).ForceDetectChanges();
    			}
    		}
    	}
    
    	/// <summary>
    	/// The Name property
    	/// </summary>
    	[global::System.ComponentModel.DataAnnotations.StringLength(255)]
    	[global::System.ComponentModel.DataAnnotations.Schema.Column(@"Name")]
    	[Mapped()]
    	public string Name
    	{
    		get
    		{
    			return this._Name;
    		}
    		set
    		{
    			if (this._Name != value)
    			{
    				this.SendPropertyChanging();
    				this._Name = value;
    				this.SendPropertyChanged("Name");
    				((IEntityServices)this).ForceDetectChanges();
    			}
    		}
    	}
    
    	/// <summary>
    	/// The Type property
    	/// </summary>
    	[global::System.ComponentModel.DataAnnotations.Schema.Column(@"Type")]
    	[Mapped()]
    	public int Type
    	{
    		get
    		{
    			return this._Type;
    		}
    		set
    		{
    			// Assigning the current value is a no-op; any other value throws
    			// HuxleyDataException, so the discriminator can only be set by constructors or
    			// CreateFromDynamic.
    			if (this._Type != value)
    			{
    				throw new HuxleyDataException(ExceptionCodes.DraftEntityInvalidDiscriminator, "Invalid Discriminator Value", value);
    			}
    		}
    	}
    
    	/// <summary>
    	/// The ValueLong property
    	/// </summary>
    	[global::System.ComponentModel.DataAnnotations.Schema.Column(@"ValueLong")]
    	[Mapped()]
    	public long? ValueLong
    	{
    		get
    		{
    			return this._ValueLong;
    		}
    		set
    		{
    			// Nullable.Equals treats two nulls as equal and null against a value as different,
    			// so null to 0 counts as a change.
    			if (!Nullable.Equals(this._ValueLong, value))
    			{
    				this.SendPropertyChanging();
    				this._ValueLong = value;
    				this.SendPropertyChanged("ValueLong");
    				((IEntityServices)this).ForceDetectChanges();
    			}
    		}
    	}
    
    	private DraftEntity _DraftEntity;
    
    	/// <summary>
    	/// When this entity is serialised this field will be added to the returned data 
    	/// </summary>	
    	[Mapped()]
    	public DraftEntity DraftEntity
    	{
    		get
    		{
                // Every read asks the lazy loader to load the parent, then hands the loaded value
                // to the load invoker; both steps are skipped when the service is null.
                _LazyLoader?.Load(this, nameof(DraftEntity));
                _LoadInvoker?.Invoke(_DraftEntity);
    			return this._DraftEntity;
    		}
    		set
    		{
    			var oldValue = this._DraftEntity;
    			// Cast to object so the comparison is by reference and ignores any overloaded
    			// equality.
    			if ((object)oldValue != (object)value)
    			{
    				this.SendPropertyChanging();
    				if (oldValue != null)
    				{
    					// The field is cleared before removal so that, during the Remove call,
    					// this instance no longer points at the old parent.
    					this._DraftEntity = null;
    					oldValue.DraftEntityProperty.Remove(this);
    				}
    				this._DraftEntity = value;
    				if (value != null)
    				{
    					value.DraftEntityProperty.Add(this);
    					// The foreign key is copied from the new parent's RealId.
    					this._DraftEntityId = ((IEntityServices)value).RealId;	
    				}
    				else
    				{
    					// With no parent the foreign key falls back to 0.
    					this._DraftEntityId = default(int);
    				}	
    
    				this.SendPropertyChanged("DraftEntity");
    				((IEntityServices)this).ForceDetectChanges();
    			}
    		}
    	}
    
    	#pragma warning restore 1591
        #endregion
        
        #region INotifyPropertyChanging Members
        
        [field: global::System.NonSerialized()]
        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        
        /// <summary>
        /// One shared argument with an empty property name, so PropertyChanging subscribers are not
        /// told which property is changing.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(string.Empty);
        
        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
    	{
                PropertyChanging((this), emptyChangingEventArgs);
    	}
        }
        #endregion
        
        #region INotifyPropertyChanged Members
        
        [field: global::System.NonSerialized()]
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
    	{
                // A new argument object carries the property name for each change.
                PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
    	}
        }
        #endregion
        
        #region IEntityAccess Members

        [global::System.NonSerialized]
        protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [global::System.NonSerialized]
        protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

        [global::System.NonSerialized]
        protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

        void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(global::System.Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, global::System.Func<global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, global::System.Func<global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
        {
            // Each factory is called only if that service is still null, so a second SetServices
            // keeps the existing instances.
            if (this._LazyLoader == null)
            {
                this._LazyLoader = lazyLoader();
            }

            if (this._LoadInvoker == null)
            {
                this._LoadInvoker = loadInvoker();
            }

            if (this._ForceDetectChanges == null)
            {
                this._ForceDetectChanges = forceDetectChanges();
            }
        }
        /// <summary>
        /// Drops all three services; afterwards change detection is a no-op and navigation reads
        /// return only what is already in the fields.
        /// </summary>
        void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        /// <summary>
        /// The key used by other entities when they take this one as their parent.
        /// </summary>
        int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId => _RecordID;

        void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
        {
            // Without an attached detector, setters update fields and raise events but trigger no
            // change detection.
            if (this._ForceDetectChanges != null)
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }
        void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
        {
            // Resets the key field directly, raising no events and triggering no change detection.
            this._RecordID = default(int);
        }

        #endregion
    }
}
