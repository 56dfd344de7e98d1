/*
 * Defines the mapped base entity for a named value attached to a purchase order, with a Type
 * discriminator that each subclass fixes in its constructor. Mapped setters skip unchanged values,
 * raise PropertyChanging, store the value, raise PropertyChanged, then ask the injected
 * change-detection service to rescan. Lazy loading, load invocation and change detection come from
 * services set and cleared through IEntityServices. CreatePurchaseOrderProperty picks a typed
 * subclass from a value's runtime type, while CreateFromDynamic fills fields directly without
 * events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Core;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()]
	[Table("PurchaseOrderProperty")]
	public class PurchaseOrderProperty : DatabaseEntityBase, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.BusinessLayer.API.IDataPropertyBase, VALNEVIK.Huxley.API.Core.ICloneable<PurchaseOrderProperty>
	{
		protected int _RecordID;
		private byte[] _ChangeCtr;
		protected int _Type;
		private int _PurchaseOrderId;
		private string _Name;
		private long? _ValueLong;
		
		private PurchaseOrder _PurchaseOrder;
						
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
				
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		
		public PurchaseOrderProperty()
		{
			_PurchaseOrder = null;
			// 6 is only the base default; subclass constructors overwrite _Type after this runs,
			// as the bool subclass does with 4.
			_Type = 6;
		}
		
		public PurchaseOrderProperty(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		[Mapped]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get => _RecordID;
			set
			{
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// The != test compares array references, so assigning a distinct array with identical
		/// bytes still raises both events and forces change detection.
		/// </summary>
		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get => _ChangeCtr;
			set
			{
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("Type")]
		public int Type
		{
			get => _Type;
			set
			{
				// Assigning the current value is a no-op; any other value throws, and _Type is
				// never written here.
				if (_Type != value)
					throw new HuxleyDataException(ExceptionCodes.InvalidTypeDiscriminatorValue, "Invalid Discriminator Value", value);
			}
		}
		
		[Mapped]
		[Column("PurchaseOrderId")]
		public int PurchaseOrderId
		{
			get => _PurchaseOrderId;
			set
			{
				if (_PurchaseOrderId != value)
				{
					SendPropertyChanging();
					_PurchaseOrderId = value;
					SendPropertyChanged("PurchaseOrderId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("Name")]
		[StringLength(255)]
		public string Name
		{
			get => _Name;
			set
			{
				if (_Name != value)
				{
					SendPropertyChanging();
					_Name = value;
					SendPropertyChanged("Name");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("ValueLong")]
		public long? ValueLong
		{
			get => _ValueLong;
			set
			{
				if (_ValueLong != value)
				{
					SendPropertyChanging();
					_ValueLong = value;
					SendPropertyChanged("ValueLong");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		public PurchaseOrder PurchaseOrder
		{
			get  
			{
				// Loading runs on every read: the lazy loader may fill _PurchaseOrder first, then
				// the load invoker receives whatever the field now holds, possibly null.
				if (_LazyLoader != null)
					_LazyLoader.Load(this, "PurchaseOrder");
				if (_LoadInvoker != null)
					_LoadInvoker.Invoke(_PurchaseOrder);
				return _PurchaseOrder;
			}
			set
			{
				var previousValue = this._PurchaseOrder;
				// Reference comparison, so a distinct but equal order instance still counts as a
				// new parent.
				if (!ReferenceEquals(previousValue, value)) {
					SendPropertyChanging();
					if (previousValue != null) {
                        // Clearing the field before Remove means this entity already reports no
                        // parent while the old order's collection is being changed.
                        _PurchaseOrder = null;
						previousValue.PurchaseOrderProperty.Remove(this);
					}
					_PurchaseOrder = value;
					if (value != null) {
						value.PurchaseOrderProperty.Add(this);
						// Copies the new order's RealId into the foreign key without raising
						// PurchaseOrderId events; an order whose RecordID is still 0 yields 0
						// here, and detaching below also writes 0.
						_PurchaseOrderId = ((IEntityServices)value).RealId;
					} else {
						_PurchaseOrderId = default(int);
					}
					SendPropertyChanged("PurchaseOrder");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}

		[NonSerialized]
		public static IEnumerable<int> PurchaseOrderProperty_TypeIds = new List<int> { 1, 2, 3, 4, 5, 6 };

                [field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// One shared instance with an empty name is reused for every PropertyChanging event, so
		/// listeners cannot tell which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
                
		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}		

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each slot is filled only when empty, so services passed to the constructor are kept
			// and their factories are not called.
			if (_LazyLoader == null)
				_LazyLoader = lazyLoader();
			if (_LoadInvoker == null)
				_LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

		void IEntityServices.ClearServices()
		{
			// Afterwards lazy loading, load invocation and change detection are all no-ops until
			// SetServices runs again.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
				_ForceDetectChanges.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// A direct field write, so the reset raises no events and triggers no change
			// detection.
			_RecordID = 0;
		}

		#region IDataPropertyBase Members

		IDataPropertyBase ICloneable<IDataPropertyBase>.Clone()
		{
			return this.Clone();
		}

        public virtual PurchaseOrderProperty Clone()
        {
            throw new InvalidOperationException("Don't call this base version!");        
        }


        public static PurchaseOrderProperty CreatePurchaseOrderProperty(string name, PropertyObject prop)
        {
            // Returns null, rather than throwing, for a null or empty name, a missing
            // PropertyObject or a null Value.
            if (string.IsNullOrEmpty(name) || prop == null || prop.Value == null) return null;

            // Matching uses the exact runtime type: an Int32 5 yields an int property, while a
            // long 5L or a float 2.5f passes all five checks and returns null.
            if (prop.Value.GetType() == typeof(Int32))
                return new PurchaseOrderPropertyInt(name, prop.ToInt());

            if (prop.Value.GetType() == typeof(bool))
                return new PurchaseOrderPropertyBool(name, prop.ToBool());
            
            if (prop.Value.GetType() == typeof(string))
                return new PurchaseOrderPropertyString(name, prop.ToString());
            
            if (prop.Value.GetType() == typeof(double))
                return new PurchaseOrderPropertyFloat(name, prop.ToDouble());

            if (prop.Value.GetType() == typeof(DateTime))
                return new PurchaseOrderPropertyDateTime(name, prop.ToDateTime());
                    
            return null;
        }

        public static implicit operator PropertyObject(PurchaseOrderProperty value)
        {
            return value.ToPropertyObject();
        }


        protected static PurchaseOrderProperty CreateFromDynamic(dynamic eventProperty, PurchaseOrderProperty prop, PurchaseOrder PurchaseOrder)
        {
            // Setters are bypassed: no events fire, the Type check is skipped and the order's
            // collection is not updated. ValueLong is not copied; subclass overloads set their own
            // value column afterwards.
            prop._PurchaseOrderId = eventProperty.PurchaseOrderId;
            prop._ChangeCtr = eventProperty.ChangeCtr;
            prop._Name = eventProperty.Name;
            prop._RecordID = eventProperty.RecordID;
            prop._Type = eventProperty.Type;
            prop._PurchaseOrder = PurchaseOrder;
           
            return prop;
        }

        public void InjectPurchaseOrder(PurchaseOrder order)
        {
            // Sets only the navigation field, leaving PurchaseOrderId, the order's collection and
            // change events untouched.
            _PurchaseOrder = order;
        }
                        

        #endregion        
	}
}
