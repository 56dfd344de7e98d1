/*
 * Represents a row of the ShippingMethod table, with a key, a timestamp counter and a description,
 * mapped through data-annotation attributes. Each property setter that sees a new value raises
 * PropertyChanging, stores the value, raises PropertyChanged and then asks the injected
 * change-detection service, if one is set, to detect changes. Lazy-load, load-invoke and
 * change-detection services arrive through the constructor or SetServices, are dropped by
 * ClearServices and are kept out of serialization. OnLoaded copies the loaded description into a
 * tracking reference, which a clone shares with its source.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.CompilerServices;
	using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.Utilities.General;
    
	[System.SerializableAttribute]
	[Table("ShippingMethod")]
	public class ShippingMethod : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged
		, IEntityServices, IShippingMethod		, ISAPIShippingMethod, ICloneable<ISAPIShippingMethod>, ILoadable, ILoadExecutor
	{
        /// <summary>
        /// One shared instance with an empty property name serves every PropertyChanging raise, so
        /// handlers cannot tell which property is about to change.
        /// </summary>
        static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

		private int _RecordID;
		private byte[] _ChangeCtr;
		private string _Description;

		[System.NonSerialized]
		protected ILazyLoader _LazyLoader;
		[System.NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[System.NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				if (_RecordID != value)
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// This compares array references, not contents, so assigning a new array with
				// equal bytes still raises both events and requests change detection.
				if (_ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[MappedAttribute]
		[StringLength(255)]
		[Column("Description")]
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				if (_Description != value)
				{
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		[field: System.NonSerialized]
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		[field: System.NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Both public constructors call this, and the cloning constructor reaches it through
		/// this(), so every instance subscribes its own handler to PropertyChanged.
		/// </summary>
		void OnCreated()
		{
							PropertyChanged += OnPropertyChangedEvent;
					 
		}

		/// <summary>
		/// A fresh reference is created for each instance here, and the cloning constructor may
		/// replace it with the source's reference.
		/// </summary>
		private TrackingReference<string> _trackedDescription = new TrackingReference<string>();

        public ShippingMethod() : base()
        {
			this.OnCreated();
        }
        
        /// <summary>
        /// Services passed here are kept later, because SetServices only fills slots that are still
        /// null.
        /// </summary>
        public ShippingMethod(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : base()
        {
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
			this.OnCreated();
        }

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Each factory is invoked only when its slot is null, so a service that is already
		/// present, for example one from the constructor, is never replaced and its factory is
		/// never called.
		/// </summary>
		void IEntityServices.SetServices(System.Func<ILazyLoader> lazyLoader, System.Func<ILoadInvoker> loadInvoker, System.Func<IForceDetectChanges> forceDetectChanges)
		{
			if ((this._LazyLoader == null))
			{
				this._LazyLoader = lazyLoader();
			}
			if ((this._LoadInvoker == null))
			{
				this._LoadInvoker = loadInvoker();
			}
			if ((this._ForceDetectChanges == null))
			{
				this._ForceDetectChanges = forceDetectChanges();
			}			
		}
		
		/// <summary>
		/// After this runs, setters still raise the property events, but ForceDetectChanges does
		/// nothing until SetServices runs again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
		    this._LazyLoader = null;		    
		    this._LoadInvoker = null;		    
		    this._ForceDetectChanges = null;
		    
		}
		
		void IEntityServices.ForceDetectChanges()
		{
    		if ((this._ForceDetectChanges != null))
    		{
    		    this._ForceDetectChanges.ForceDetectChanges();
    		}
		}
		
		/// <summary>
		/// This writes the field directly, so no property events fire and no change detection is
		/// requested.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			this._RecordID = default;
		}
		
		int IEntityServices.RealId
		{
			get
			{
				return this._RecordID;
			}
		}
		
		public TrackingReference<string> TrackedDescription
		{
			get
			{
				return _trackedDescription;
			}
		}
		
		/// <summary>
		/// This returns the same value as RealId, read through the RecordID getter.
		/// </summary>
		public override int Id
		{
			get
			{
				return RecordID;
			}
		}

		#region Explicit interface definitions for ShippingMethod

		string IShippingMethod.Description
		{
			get
			{
				return this.Description;
			}
			set
			{
				this.Description = value;
			}
		}

		#endregion Explicit interface definitions for ShippingMethod

		#region Clone
		
		/// <summary>
		/// Creates a clone of this object by calling the protected constructor.
		/// </summary>
		protected ShippingMethod(ShippingMethod source)
			: this()
		{
			CopyEntity(source);
			// The clone takes the source's tracking reference itself rather than a copy, so both
			// objects see the same tracked value. When the source's reference is null, the clone
			// keeps the fresh one from its field initializer.
			if ((source._trackedDescription != null))
			{
				_trackedDescription = source._trackedDescription;
			}
		}

		/// <summary>
		/// Creates a copy of this <c>ShippingMethod</c>.
		/// </summary>
		public ISAPIShippingMethod Clone()
		{
			return new ShippingMethod(this);
		}
		#endregion Clone

		#region ILoadable

		/// <summary>
		/// This stores the current Description in the tracking reference without running a setter,
		/// so no events fire.
		/// </summary>
		public void OnLoaded()
		{
			_trackedDescription.Value = Description;
		}
		#endregion ILoadable
	}
}
