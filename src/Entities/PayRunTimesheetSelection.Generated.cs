/*
 * Maps one row of the PayRunTimesheetSelection table: a record key, a timestamp concurrency
 * counter, an employee, a start date, a selected flag and a pay run. Each mapped setter first
 * checks that the value really changed, then raises PropertyChanging, stores the value, raises
 * PropertyChanged and asks the injected change-detection service to rescan. The Card and PayRun
 * setters also keep the related entity's PayRunTimesheetSelection collection in step and copy its
 * RealId into the matching foreign-key field. The lazy loader, load invoker and change-detection
 * service come from the two-argument constructor or SetServices and are dropped by ClearServices;
 * while they are null, loading and change detection are skipped.
 */
#pragma warning disable 108, 1591
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;

	using Microsoft.EntityFrameworkCore.Infrastructure;

	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.API.Services.PayrollAU;

	using System.ComponentModel.DataAnnotations.Schema;
	using System.ComponentModel.DataAnnotations;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.Utilities.Attributes;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;

	[Serializable]
	[Table("PayRunTimesheetSelection")]
	public partial class PayRunTimesheetSelection : BusinessObject, IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIPayRunTimesheetSelection, IIntPayRunTimesheetSelection {

		

		private void OnCreated()
		{
			// Hooks OnPropertyChangedEvent to this instance's own PropertyChanged event, so every
			// SendPropertyChanged call below also runs that handler.
			PropertyChanged += OnPropertyChangedEvent;
		}

		public PayRunTimesheetSelection()
		{

			_Card = null;

			_PayRun = null;

			// Runs after the navigation fields are cleared; the two-argument and copy constructors
			// chain here, so each instance gets the handler hookup exactly once.
			OnCreated();
		}

		/// <summary>
		/// Chains to the default constructor first, then keeps the loader services so the
		/// navigation getters can load on first access.
		/// </summary>
		public PayRunTimesheetSelection(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		
		private int _RecordID;

		[MappedAttribute()]
		[Key()]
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
		private byte[] _ChangeCtr;

		[MappedAttribute()]
		[Timestamp()]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get => _ChangeCtr;
			set
			{
				// Byte arrays compare by reference here, so assigning a new array with identical
				// bytes still counts as a change and raises both events.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int _EmployeeId;

		[MappedAttribute()]
		[Column("EmployeeId")]
		public int EmployeeId
		{
			get => _EmployeeId;
			set
			{
				if (_EmployeeId != value)
				{
					SendPropertyChanging();
					_EmployeeId = value;
					SendPropertyChanged("EmployeeId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private DateTime _DateStart;

		[MappedAttribute()]
		[Column("DateStart",TypeName="datetime")]
		public DateTime DateStart
		{
			get => _DateStart;
			set
			{
				if (_DateStart != value)
				{
					// The range check only runs inside the change test: a new entity holds
					// default(DateTime), which is below SqlDateTime.MinValue, so assigning that
					// same default again passes silently, while assigning any other out-of-range
					// value throws HuxleyDataException before anything is stored or raised.
					if ((value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value))
					{
						throw new HuxleyDataException(ExceptionCodes.E10012_DataModel, "Invalid Date", value);
					}
					SendPropertyChanging();
					_DateStart = value;
					SendPropertyChanged("DateStart");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private bool _Selected;

		[MappedAttribute()]
		[Column("Selected")]
		public bool Selected
		{
			get => _Selected;
			set
			{
				if (_Selected != value)
				{
					SendPropertyChanging();
					_Selected = value;
					SendPropertyChanged("Selected");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int _PayRunId;

		[MappedAttribute()]
		[Column("PayRunId")]
		public int PayRunId
		{
			get => _PayRunId;
			set
			{
				if (_PayRunId != value)
				{
					SendPropertyChanging();
					_PayRunId = value;
					SendPropertyChanged("PayRunId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private Card _Card;

		[MappedAttribute()]		public Card Card
		{
			get
			{
				// The loader fills _Card if needed, then the invoker sees the loaded value before
				// it is returned.
				_LazyLoader?.Load(this, "Card");
				_LoadInvoker?.Invoke(_Card);
				return _Card;
			}
			set
			{
				var currentValue = this._Card;
				if (!object.ReferenceEquals(currentValue, value))
				{
					SendPropertyChanging();
					if (currentValue != null)
					{
						// The field is cleared before removal from the old card's collection, so
						// if that removal sets Card back to null, the reference check finds
						// nothing to change and does not recurse.
						this._Card = null;
						currentValue.PayRunTimesheetSelection.Remove(this);
					}

					// Stored before adding to the new card's collection for the same reason: a
					// callback that sets Card to this value stops at the reference check.
					this._Card = value;
					if (value != null)
					{
						value.PayRunTimesheetSelection.Add(this);
						// Writes the field directly, so EmployeeId raises no change events of its
						// own; only the Card events below fire.
						_EmployeeId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the card also zeroes the foreign key.
						_EmployeeId = 0;
					}
					SendPropertyChanged("Card");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private PayRun _PayRun;

		[MappedAttribute()]		public PayRun PayRun
		{
			get
			{
				_LazyLoader?.Load(this, "PayRun");
				_LoadInvoker?.Invoke(_PayRun);
				return _PayRun;
			}
			set
			{
				var currentValue = this._PayRun;
				if (!object.ReferenceEquals(currentValue, value))
				{
					SendPropertyChanging();
					if (currentValue != null)
					{
						this._PayRun = null;
						currentValue.PayRunTimesheetSelection.Remove(this);
					}

					this._PayRun = value;
					if (value != null)
					{
						value.PayRunTimesheetSelection.Add(this);
						// Same two-sided bookkeeping as Card, applied to PayRunId.
						_PayRunId = ((IEntityServices)value).RealId;
					}
					else
					{
						_PayRunId = 0;
					}
					SendPropertyChanged("PayRun");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#region Authored
		#endregion

		int IEntityServices.RealId => _RecordID;

		#region INotifyPropertyChanged Members

		/// <summary>
		/// One shared instance with an empty property name, so PropertyChanging listeners are never
		/// told which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		protected virtual void SendPropertyChanging()
		{
			PropertyChanging?.Invoke(this, emptyChangingEventArgs);
		}

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanged(string propertyName)
		{
			// Unlike PropertyChanging, this allocates new args carrying the real property name.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each service is filled only when still null, so services set by the constructor or
			// an earlier call are kept and the factory is not invoked.
			if (_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			if (_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
			if (_ForceDetectChanges == null)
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
			_ForceDetectChanges?.ForceDetectChanges();
		}

		/// <summary>
		/// Zeroes the key without raising change events or forcing detection, unlike the RecordID
		/// setter.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
		#region IUniquelyIdentifiable Members
		/// <summary>
		/// The identity used by the base class is the database key RecordID.
		/// </summary>
		public override int Id => RecordID;
		#endregion
	}
}
#pragma warning restore 108, 1591
