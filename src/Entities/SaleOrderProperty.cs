/*
 * Defines the base sale order property entity that maps to the SaleOrderProperty table, with one
 * Type column that picks the concrete subclass. Every mapped setter follows the same order: raise
 * PropertyChanging, store the field, raise PropertyChanged for that name, then ask the injected
 * change-detection service to detect changes. Services are supplied through the constructor or
 * through IEntityServices.SetServices, and they are removed by ClearServices. The SaleOrder
 * navigation keeps the order's SaleOrderProperty collection and SaleOrderId matched with the
 * reference. Static factories build a typed subclass from a PropertyObject or from a dynamic
 * source object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Transactions;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Attributes;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("SaleOrderProperty")]
	public class SaleOrderProperty : DatabaseEntityBase, IBusinessEntity, IEntityServices, ICloneable<SaleOrderProperty>, IDataPropertyBase, ICloneable<IDataPropertyBase>
	{
		#region Embedded Types



        /// <summary>
        /// A fixed list of six type ids, held as a static field that any code can reassign.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> SaleOrderProperty_TypeIds = new List<int>() 
        {
          1,
          2,
          3,
          4,
          5,
          6,
        };

		/// <summary>
		/// One instance is shared by every changing event, so listeners always receive an empty
		/// property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		#endregion

		#region Fields

		
		[NonSerialized]
		protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
		
		/// <summary>
		/// Declared protected so that subclass constructors and the static CreateFromDynamic helper
		/// can write it without going through the setter.
		/// </summary>
		protected int _RecordID;
		private byte[] _ChangeCtr;
		protected int _Type;
		private int _SaleOrderId;
		private string _Name;
		private Nullable<Int64> _ValueLong;
		
		private SaleOrder _SaleOrder;
		
		#endregion

        #region ctor

		public SaleOrderProperty()
		{
			this._SaleOrder = default(SaleOrder);
			// Writes the field directly because the Type setter rejects any value that differs
			// from the current one.
			this._Type = SaleOrderPropertyType.SaleOrderProperty;
			
		}

		/// <summary>
		/// Only the lazy loader and load invoker are set here; change detection stays null until
		/// SetServices supplies it.
		/// </summary>
		public SaleOrderProperty(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
		}

        #endregion

		#region Properties



		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Key()]
		[Column("RecordID")]
		public int RecordID
		{
			get
			{
				return this._RecordID;
			}
			set
			{
				if ((this._RecordID != value)) 
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					this.As<IEntityServices>().ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[Timestamp()]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return this._ChangeCtr;
			}
			set
			{
				// Byte arrays are compared by reference, so an array with the same contents but a
				// different instance still counts as a change.
				if ((this._ChangeCtr != value)) 
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					this.As<IEntityServices>().ForceDetectChanges();
				}
			}
		}
		
		
		[MappedAttribute()]
		[Column("Type")]
		public int Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				// Type is fixed once an entity is constructed: assigning the current value does
				// nothing, and any other value throws.
				if ((this._Type != value)) 
				{
                    throw new HuxleyDataException(ExceptionCodes.InvalidDiscriminatorValue, "Invalid Discriminator Value", value);
                }
			}
		}
		
		[MappedAttribute()]
		[Column("SaleOrderId")]
		public int SaleOrderId
		{
			get
			{
				return this._SaleOrderId;
			}
			set
			{
				if ((this._SaleOrderId != value)) 
				{
					this.SendPropertyChanging();
					this._SaleOrderId = value;
					this.SendPropertyChanged("SaleOrderId");
					this.As<IEntityServices>().ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.StringLength(255)]
		[Column("Name")]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value)) 
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.As<IEntityServices>().ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[Column("ValueLong")]
		public System.Nullable<Int64> ValueLong
		{
			get
			{
				return this._ValueLong;
			}
			set
			{
				// Nullable comparison: null against 5 counts as a change, and null against null
				// does not.
				if ((this._ValueLong != value)) 
				{
					this.SendPropertyChanging();
					this._ValueLong = value;
					this.SendPropertyChanged("ValueLong");
					this.As<IEntityServices>().ForceDetectChanges();
				}
			}
		}


		[MappedAttribute()]
		public SaleOrder SaleOrder
		{
			get
			{
                // When a lazy loader is present, every read asks it to load the navigation, and
                // the invoker then receives the current value, which may be null.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "SaleOrder");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_SaleOrder);
				return this._SaleOrder;
			}
			set
			{
				SaleOrder previousValue = this._SaleOrder;
				// Reference comparison, so assigning the same order instance again does nothing.
				if (((object)previousValue != (object)value)) 
				{
					this.SendPropertyChanging();
					if ((previousValue != null)) 
					{
						// The field is cleared before Remove runs, so during that call this entity
						// no longer reports the old order.
						this._SaleOrder = default(SaleOrder);
						previousValue.SaleOrderProperty.Remove(this);
					}
					this._SaleOrder = value;
					if ((value != null)) 
					{
						value.SaleOrderProperty.Add(this);
						// The foreign key is copied from the order's RealId; setting the order to
						// null resets SaleOrderId to 0.
						_SaleOrderId = value.As<IEntityServices>().RealId;
					}
					else 
					{
						_SaleOrderId = default(int);
					}
					this.SendPropertyChanged("SaleOrder");
					this.As<IEntityServices>().ForceDetectChanges();
				}
			}
		}

		#endregion

		#region IEntityServices pattern implementation

		#region Private Members

		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}

		#endregion

		#region PropertyChanged / PropertyChanging

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each service is filled only when it is missing, and a factory is not called when its
			// service is already present.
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

        void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
            this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

        void IEntityServices.ForceDetectChanges()
        {
            // When no detector is attached, for example before SetServices or after ClearServices,
            // property setters only raise events.
            if (_ForceDetectChanges != null)
                _ForceDetectChanges.ForceDetectChanges();
        }

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, so no change events or change detection fire.
			this._RecordID = default(int);
		}

	    #endregion

		#endregion

		#region ICloneable Members

		IDataPropertyBase ICloneable<IDataPropertyBase>.Clone()
		{
			// Forwards to the virtual Clone, so a subclass instance returns its own override's
			// copy.
			return Clone();
		}

		public virtual SaleOrderProperty Clone()
		{
			// Only subclasses can produce copies; calling Clone on the base class always throws.
			throw new InvalidOperationException("Don't call this base version!");
		}

        public static SaleOrderProperty CreateSaleOrderProperty(string name, PropertyObject prop)
        {
            // A null or empty name, a null PropertyObject or a null value gives null instead of an
            // entity.
            if (String.IsNullOrEmpty(name) || prop == null || prop.Value == null)
                return null;

            // The match uses the exact runtime type, so an Int32 5 gives a SaleOrderPropertyInt,
            // while an Int64 5 or a float matches no branch and ends at the final null.
            if (prop.Value.GetType() == typeof(Int32))
                return new SaleOrderPropertyInt(name, prop.ToInt());

            if (prop.Value.GetType() == typeof(bool))
                return new SaleOrderPropertyBool(name, prop.ToBool());

            if (prop.Value.GetType() == typeof(string))
                return new SaleOrderPropertyString(name, prop.ToString());

            if (prop.Value.GetType() == typeof(Double))
                return new SaleOrderPropertyFloat(name, prop.ToDouble());

            if (prop.Value.GetType() == typeof(DateTime))
                return new SaleOrderPropertyDateTime(name, prop.ToDateTime());

            return null;
        }

        public static implicit operator PropertyObject(SaleOrderProperty value)
        {
            return value.ToPropertyObject();
        }
		
		#endregion

        #region IDynamicPropertySupport

        protected static SaleOrderProperty CreateFromDynamic(dynamic eventProperty, SaleOrderProperty prop, SaleOrder saleOrder)
        {
            // Values are written to the fields and skip the setters, so no change events or change
            // detection fire, and the Type setter's check is avoided.
            prop._SaleOrderId = eventProperty.SaleOrderId;
            prop._ChangeCtr = eventProperty.ChangeCtr;
            prop._Name = eventProperty.Name;
            prop._RecordID = eventProperty.RecordID;
            prop._Type = eventProperty.Type;
            prop._SaleOrder = saleOrder;
            return prop;
        }

        public void InjectSaleOrder(SaleOrder order) {
            // Only the reference is set; the order's collection, SaleOrderId and change
            // notifications are left untouched.
            _SaleOrder = order;
        }

        #endregion
	}
}
