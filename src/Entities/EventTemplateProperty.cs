/*
 * Base entity for the typed properties of a business event template, mapped to the
 * EventTemplateProperty table, where a Type column tells the subclasses apart and each subclass
 * fixes it in its constructor. Every mapped setter follows one pattern: skip when unchanged, raise
 * PropertyChanging, store, raise PropertyChanged, then ask the injected change-detection service
 * to run. The lazy loader, load invoker and change detector arrive by constructor or by
 * SetServices, and the BusinessEventTemplate getter uses the first two on each read.
 * CreateEventTemplateProperty chooses a subclass from the runtime type of a PropertyObject value,
 * and subclasses must override Clone because the base version throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>The EventTemplateProperty Entity.
	/// </summary>
	[Serializable]
	[Table("EventTemplateProperty")]
	public class EventTemplateProperty : VALNEVIK.Huxley.BusinessLayer.Core.DatabaseEntityBase, IBusinessEntity, ICloneable<EventTemplateProperty>, IDataPropertyBase
	{
		/// <summary>
		/// Primary key. RealId returns it and ResetEntityId sets it back to 0.
		/// </summary>
		protected System.Int32 _RecordID;
		/// <summary>
		/// Concurrency timestamp. The setter's != on byte arrays compares references, so only a
		/// different array instance counts as a change, even when its bytes are equal.
		/// </summary>
		private Byte [] _ChangeCtr;
		/// <summary>
		/// Protected so subclass constructors can set it directly, because the public Type setter
		/// never stores a new value.
		/// </summary>
		protected int _Type;
		private System.Int32 _BusinessEventTemplateId;
		private System.String _Name;
		private System.Nullable<System.Int64> _ValueLong;
		private BusinessEventTemplate _BusinessEventTemplate;
		/// <summary>
		/// The three service fields are excluded from serialization, so a deserialized entity has
		/// none until SetServices supplies them.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		#region Constructors
		public EventTemplateProperty()
		{
			_BusinessEventTemplate = null;
			// Placeholder discriminator. Subclass constructors overwrite it after this constructor
			// returns.
			_Type = (int)EventTemplatePropertyTypes.None;
		}

		public EventTemplateProperty(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion
		#region Custom Attributes
		#endregion Custom Attributes
		[Mapped]
		[Key]
		[Column("RecordID")]
		public System.Int32 RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public Byte [] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Type")]
		public int Type
		{
			get
			{
				return _Type;
			}
			set
			{
				// The setter only accepts the value already held. For example, assigning Int to an
				// entity built as Int is a no-op, while assigning String to it throws, so the
				// discriminator cannot change after construction.
				if (_Type != value)
				{
					throw new HuxleyDataException(ExceptionCodes.DataAccess_InvalidDiscriminatorValue, "Invalid Discriminator Value", value);
				}
			}
		}

		[Mapped]
		[Column("BusinessEventTemplateId")]
		public System.Int32 BusinessEventTemplateId
		{
			get
			{
				return _BusinessEventTemplateId;
			}
			set
			{
				if (_BusinessEventTemplateId != value)
				{
					SendPropertyChanging();
					_BusinessEventTemplateId = value;
					SendPropertyChanged("BusinessEventTemplateId");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[StringLength(255)]
		[Column("Name")]
		public System.String Name
		{
			get
			{
				return _Name;
			}
			set
			{
				if (_Name != value)
				{
					SendPropertyChanging();
					_Name = value;
					SendPropertyChanged("Name");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ValueLong")]
		public System.Nullable<System.Int64> ValueLong
		{
			get
			{
				return _ValueLong;
			}
			set
			{
				if (_ValueLong != value)
				{
					SendPropertyChanging();
					_ValueLong = value;
					SendPropertyChanged("ValueLong");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public BusinessEventTemplate BusinessEventTemplate
		{
			get
			{
				// Each read first lets the lazy loader fill the navigation, then hands the result
				// to the load invoker. Both steps are skipped when those services are null.
				_LazyLoader?.Load(this, "BusinessEventTemplate");
				_LoadInvoker?.Invoke(_BusinessEventTemplate);
				return _BusinessEventTemplate;
			}
			set
			{
				// Keeps both ends of the relationship in step: the entity leaves the old
				// template's EventTemplateProperty collection, joins the new one's, and the
				// foreign key follows.
				BusinessEventTemplate oldValue = _BusinessEventTemplate;
				if (oldValue != value)
				{
					SendPropertyChanging();
					if (oldValue != null)
					{
						// The field is cleared before the old template's collection is changed, so
						// during that removal this entity no longer points at the old template.
						_BusinessEventTemplate = null;
						oldValue.EventTemplateProperty.Remove(this);
					}

					_BusinessEventTemplate = value;
					if (value!=null)
					{
						value.EventTemplateProperty.Add(this);
						// The foreign key is written to the field directly, so no separate
						// BusinessEventTemplateId notification fires. Only the
						// BusinessEventTemplate change is announced.
						_BusinessEventTemplateId = ((IEntityServices)value).RealId;
					}
					else
					{
						// With no template the key becomes 0.
						_BusinessEventTemplateId = 0;
					}
					SendPropertyChanged("BusinessEventTemplate");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Explicit IEntityServices member. Other entities read this key when they link to this
		/// one.
		/// </summary>
		int IEntityServices.RealId { get { return _RecordID; } }
		#region INPC

		/// <summary>
		/// The actual PropertyChanging event, NotifyPropertyChanging events are sent for properties that are being updated.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		/// <summary>
		/// Shared by all instances, so changing events never allocate. Its empty name means no
		/// specific property is reported.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Raises the PropertyChanging event for the current class.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// Every property's change raises PropertyChanging with the same empty-name args.
			if (this.PropertyChanging != null) { this.PropertyChanging(this, emptyChangingEventArgs); }
		}

		/// <summary>
		/// The actual PropertyChanged event, NotifyPropertyChanged events are sent for (almost) all properties that have been updated.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises the PropertyChanged event for the named propery.
		/// </summary>
		/// <param name="propertyName">The name of the property that has changed.</param>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (this.PropertyChanged != null) { 
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); 
			}
		}
		#endregion INPC
		#region IEntityServices
		/// <summary>
		/// IEntityServices.SetServices implementation.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Fills only the services that are still null, so services passed to the constructor
			// are kept and their factory functions are not called.
			if (_LazyLoader == null)
				_LazyLoader = lazyLoader();
			if (_LoadInvoker == null)
				_LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// IEntityServices.ClearServices implementation.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			// After this call, setters no longer trigger change detection and the navigation
			// getter no longer loads.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		/// <summary>
		/// IEntityServices.ForceDetectChanges implementation.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			// Does nothing while no change-detection service is set, for example before
			// SetServices or after ClearServices.
			if (_ForceDetectChanges != null)
				_ForceDetectChanges.ForceDetectChanges();
		}

		/// <summary>
		/// IEntityServices.ResetEntityId implementation.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			// default for Int32 is 0.
			_RecordID = default;
		}
		#endregion IEntityServices
		#region ICloneable
		/// <summary>
		/// ICloneable.Clone implementation.
		/// </summary>
		IDataPropertyBase ICloneable<IDataPropertyBase>.Clone()
		{
			// Calls the virtual Clone, so a subclass override supplies the copy.
			return this.Clone();
		}

		/// <summary>
		/// Returns a clone of this SerializableEntity.
		/// </summary>
		public virtual EventTemplateProperty Clone()
		{
			// The shown subclasses override this. Calling it on an object whose runtime type is
			// the base class throws.
			throw new InvalidOperationException("Don't call this base version!");
		}
		#endregion
		#region Included Code
        public static EventTemplateProperty CreateEventTemplateProperty(string name, PropertyObject prop)
        {
            // Returns null when the name is null or empty, or when the property or its value is
            // null.
            if (string.IsNullOrEmpty(name) || prop == null || prop.Value == null)
                return null;
            // Matches the exact runtime type with GetType() == typeof, so other numeric types fall
            // through to null. For example, an int 3 gives an EventTemplatePropertyInt, while a
            // long 3 or a decimal 3 gives null.
            if (prop.Value.GetType() == typeof(int))
                return new EventTemplatePropertyInt(name, prop.ToInt());

            else if (prop.Value.GetType() == typeof(bool))
                return new EventTemplatePropertyBool(name, prop.ToBool());

            else if (prop.Value.GetType() == typeof(string))
                return new EventTemplatePropertyString(name, prop.ToString());

            else if (prop.Value.GetType() == typeof(double))
                return new EventTemplatePropertyFloat(name, prop.ToDouble());

            else if (prop.Value.GetType() == typeof(DateTime))
                return new EventTemplatePropertyDateTime(name, prop.ToDateTime());

            // returning null will cause a fail in outside code, whereas returning a default Int leads to silent failure.
            return null;
        }
		
		#endregion Included Code

		#region Static Type Discriminator Ids
		/// <summary>
		/// Discriminator values that belong to this hierarchy, including None, which the base
		/// constructor uses.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> EventTemplateProperty_TypeIds = new List<int>()
		{
			(int)EventTemplatePropertyTypes.Int,
			(int)EventTemplatePropertyTypes.String,
			(int)EventTemplatePropertyTypes.Float,
			(int)EventTemplatePropertyTypes.Bool,
			(int)EventTemplatePropertyTypes.DateTime,
			(int)EventTemplatePropertyTypes.None
		};
		#endregion
		#region Included Code

		#endregion

	}
}
