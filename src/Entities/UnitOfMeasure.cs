/*
 * Defines a persisted unit-of-measure entity mapped to the UnitOfMeasure table, with an integer
 * key, a row-version byte array and a name of at most five characters. Each property setter acts
 * only when the new value differs from the old one. It then raises PropertyChanging, stores the
 * value, raises PropertyChanged and asks the injected change-detection service to run. The lazy
 * loader, load invoker and change-detection service come from the constructor or SetServices and
 * are kept out of serialization. Until SetServices supplies a change-detection service, setters
 * skip that last step.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Core;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()] 
	[Table("UnitOfMeasure")]
	public class UnitOfMeasure : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIUnitOfMeasure, IUnitOfMeasure, ICloneable<ISAPIUnitOfMeasure>
	{
		#region Instance Fields

		private Int32 _RecordID;
		private byte[] _ChangeCtr;
		private string _Name;

		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#region Extensibility Method Definitions
		/// <summary>Method called when the instance has been created, and all field initialization has completed.</summary>
		private void OnCreated()
		{
			// Subscribes the instance to its own PropertyChanged event, so every notification
			// raised by a setter also reaches OnPropertyChangedEvent.
			PropertyChanged += OnPropertyChangedEvent;
		}
		#endregion //Extensibility Method Definitions
		#endregion // Instance Fields	

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="UnitOfMeasure"/> class.</summary>
		public UnitOfMeasure()
		{
			OnCreated();
		}
		/// <summary>
		/// Leaves _ForceDetectChanges null, so setters do not trigger change detection until
		/// SetServices provides one.
		/// </summary>
		public UnitOfMeasure(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion // Constructors

		#region Public Properties/Entity Fields
  
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>ID of the Entity record.</summary>
		[Mapped][Key]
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
					// Order matters: listeners see PropertyChanging before the field changes and
					// PropertyChanged after it, and change detection runs last.
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped][Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Compares array references, not contents, so assigning a new array with the same
				// bytes still raises both events and change detection.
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
		[StringLength(5)]
		[Column("Name")]
		public string Name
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
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Protected Properties

		/// <summary>
		/// Reads the field directly rather than going through the RecordID property.
		/// </summary>
		int IEntityServices.RealId => _RecordID;

		#endregion

		#region Methods

		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				// Every changing notification reuses one shared args object with an empty property
				// name, so listeners cannot tell which property is about to change.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Fills only empty slots, and calls a factory only for a missing service, so services
			// already passed to the constructor are kept.
			if (_LazyLoader == null)
				_LazyLoader = lazyLoader();
			if (_LoadInvoker == null)
				_LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

		void IEntityServices.ClearServices()
		{
			// After this call, ForceDetectChanges does nothing until SetServices runs again.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges!=null)
				_ForceDetectChanges.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, so no change events fire and no change detection runs.
			_RecordID = 0;
		}

		#endregion

		#region Protected Constructors

		/// <summary>Protected Copy constructor.</summary>
		protected UnitOfMeasure(UnitOfMeasure source) : this()
		{
			// CopyEntity fills the new instance from source after the parameterless constructor
			// has subscribed the change handler.
			this.CopyEntity(source);
		}

		#endregion
		#region Element Population Methods

		public override int Id => this.RecordID;

		string IUnitOfMeasure.Name
		{
			get
			{
				return Name;
			}
			set
			{
				Name = value;
			}
		}

		#endregion

		/// <summary>Creates a shallow copy of this instance.</summary>
		/// <returns>A shallow copy of this instance.</returns>
		public ISAPIUnitOfMeasure Clone()
		{
			return new UnitOfMeasure(this);
		}

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
