/*
 * Entity Framework entity for one row of a tax table, with a low and high end, a tax amount and a
 * rate, linked to a parent TaxTable. Each setter does nothing when the value is unchanged.
 * Otherwise it raises PropertyChanging, stores the value, raises PropertyChanged and then asks the
 * injected change-detection service to re-scan. Decimal setters first check that the value fits
 * its column's precision and scale. Services come from the two-argument constructor or
 * IEntityServices.SetServices, and ClearServices drops them; clones are built by copying through
 * CopyEntity.
 */
using System;
using System.Data.SqlTypes;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region Entity Class

	[Serializable, Table("TaxTableLine")]
	public partial class TaxTableLine : BusinessLayer.Core.BusinessObject, IBusinessEntity, IEntityServices, ISAPITaxTableLine, ITaxTableLine, ILine<VALNEVIK.Huxley.BusinessLayer.Entities.TaxTable>
	{
		#region Construction

		/// <summary>
		/// Backing fields for the mapped columns; the TaxTable setter writes _TaxTableId directly,
		/// so that path raises no TaxTableId notification.
		/// </summary>
		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _TaxTableId;
		private decimal _LowEnd;
		private decimal _HighEnd;
		private decimal _TaxAmount;
		private decimal _TaxRate;
		private TaxTable _TaxTable;
		/// <summary>
		/// Parent used by the ILine interfaces, kept apart from _TaxTable; setting one never
		/// updates the other.
		/// </summary>
		private TaxTable _parent;
		#region Hooks
		partial void OnCreated();
		#endregion

		/// <summary>
		/// The primary constructor.
		/// </summary>
		public TaxTableLine() : base()
		{
			_TaxTable = default(TaxTable);
			// OnCreated runs before the handler below is subscribed, so changes it makes are not
			// seen by OnPropertyChangedEvent.
			OnCreated();
			this.PropertyChanged += OnPropertyChangedEvent;
		}

		/// <summary>
		/// Constructs a new instance using the supplied lazy loader and load invoker.
		/// </summary>
		public TaxTableLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			// Assigned after this() has run, so OnCreated runs without these services;
			// _ForceDetectChanges stays null until SetServices supplies it.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Properties

		[Mapped, Key]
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

		[Mapped, Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// For a byte array this compares references, so a new array with identical
				// contents still counts as a change.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("TaxTableId")]
		public int TaxTableId
		{
			get { return _TaxTableId; }
			set
			{
				if(_TaxTableId != value)
				{
					SendPropertyChanging();
					_TaxTableId = value;
					SendPropertyChanged("TaxTableId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// The low end of the tax range in this tax table row.
		/// </summary>
		[Mapped]
		[Column("LowEnd")]
		public decimal LowEnd
		{
			get { return _LowEnd; }
			set
			{
				if(_LowEnd != value)
				{
					try
					{
						// The converted value is discarded; the call is only a check. A value with
						// more than 16 digits before the point cannot fit 19 digits with 3 after
						// it, and the resulting exception is rethrown as HuxleyDataException with
						// the original as inner exception.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
					}
					catch(Exception exception)
					{
						throw new HuxleyDataException(ExceptionCodes.SPSNumericOverflow, exception);
					}
					SendPropertyChanging();
					_LowEnd = value;
					SendPropertyChanged("LowEnd");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// The high end of the tax range in this tax table row.
		/// </summary>
		[Mapped]
		[Column("HighEnd")]
		public decimal HighEnd
		{
			get { return _HighEnd; }
			set
			{
				if(_HighEnd != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
					}
					catch(Exception exception)
					{
						throw new HuxleyDataException(ExceptionCodes.SPSNumericOverflow, exception);
					}
					SendPropertyChanging();
					_HighEnd = value;
					SendPropertyChanged("HighEnd");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("TaxAmount")]
		public decimal TaxAmount
		{
			get { return _TaxAmount; }
			set
			{
				if(_TaxAmount != value)
				{
					try
					{
						// Scale 6 leaves 13 digits before the point, so 10000000000000 (14 digits)
						// fails the check.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception exception)
					{
						throw new HuxleyDataException(ExceptionCodes.SPSNumericOverflow, exception);
					}
					SendPropertyChanging();
					_TaxAmount = value;
					SendPropertyChanged("TaxAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("TaxRate")]
		public decimal TaxRate
		{
			get { return _TaxRate; }
			set
			{
				if(_TaxRate != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception exception)
					{
						throw new HuxleyDataException(ExceptionCodes.SPSNumericOverflow, exception);
					}
					SendPropertyChanging();
					_TaxRate = value;
					SendPropertyChanged("TaxRate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Navigation Properties

		[Mapped]
		public TaxTable TaxTable
		{
			get
			{
				// Both calls are null-conditional, so an instance without services just returns
				// the stored field.
				_LazyLoader?.Load(this, "TaxTable");
				_LoadInvoker?.Invoke(_TaxTable);
				return _TaxTable;
			}
			set
			{
				var previous = _TaxTable;
				if(!ReferenceEquals(previous, value))
				{
					SendPropertyChanging();
					if(previous != null)
					{
						// The field is cleared before the line is removed from the old table's
						// collection, so during that removal the line no longer points at the old
						// table.
						_TaxTable = default(TaxTable);
						previous.TaxTableLine.Remove(this);
					}
					_TaxTable = value;
					if(value != null)
					{
						value.TaxTableLine.Add(this);
						// The foreign key follows the new table's RealId rather than going through
						// the TaxTableId setter.
						_TaxTableId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Detaching from a table resets the foreign key to 0.
						_TaxTableId = 0;
					}
					SendPropertyChanged("TaxTable");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Events (Entity)

		/// <summary>
		/// One shared instance with an empty property name, so PropertyChanging listeners are never
		/// told which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// This event occurs when a property value is changing.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		/// <summary>
		/// This event occurs when a property value has changed.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// This next section defines how we define how properties of all data types are sent to the Changing and Changed events.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			PropertyChanging?.Invoke(this, emptyChangingEventArgs);
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#region Shared Entity Members

		// LazyLoader, Cache Invoker, Detect Changes Trigger
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Each factory is called only when its field is still null, so services set by the
		/// constructor or an earlier call are kept.
		/// </summary>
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

		/// <summary>
		/// Does nothing when no change-detection service has been set, e.g. after ClearServices.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			_ForceDetectChanges?.ForceDetectChanges();
		}

		/// <summary>
		/// Zeroes the key field directly, with no change notification and no call to the
		/// change-detection service; ChangeCtr is left as it is.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = default(int);
		}

		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}

		#endregion
	}
	#endregion

	#region TaxTableLine: ICloneable<ISAPITaxTableLine>
	public partial class TaxTableLine : ICloneable<ISAPITaxTableLine>
	{
		/// <summary>
		/// Constructs a new instance by cloning the supplied object.
		/// </summary>
		protected TaxTableLine(TaxTableLine source)
			: this()
		{
			// this() runs first, so the clone subscribes its own PropertyChanged handler before
			// values are copied in.
			Copy(source);
		}

		/// <summary>
		/// Copies the values from the supplied object to this instance.
		/// </summary>
		protected void Copy(TaxTableLine source)
		{
			CopyEntity(source);
		}

		public ISAPITaxTableLine Clone()
		{
			// All three Clone implementations build the copy through the same protected copy
			// constructor.
			return new TaxTableLine(this);
		}
	}
	#endregion

	#region TaxTableLine: IBusinessObject
	public partial class TaxTableLine : IBusinessObject
	{
		/// <summary>
		/// Gets the primary key for the object.
		/// </summary>
		public override int Id
		{
			get
			{
				// Same value as RealId, read through the RecordID property.
				return RecordID;
			}
		}
	}
	#endregion

	#region ICloneable<> Implementations

	public partial class TaxTableLine : ICloneable<TaxTableLine>
	{
		TaxTableLine ICloneable<TaxTableLine>.Clone()
		{
			return new TaxTableLine(this);
		}
	}

	public partial class TaxTableLine : ICloneable<ILine>
	{
		ILine ICloneable<ILine>.Clone()
		{
			return new TaxTableLine(this);
		}
	}
	#endregion

	#region ILine<TaxTable> Members

	public partial class TaxTableLine : ILine<TaxTable>
	{
		TaxTable ILine<TaxTable>.Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}

		ILineCollection ILine.Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				// The cast throws InvalidCastException for a collection that is not a TaxTable;
				// null is stored as is.
				_parent = (TaxTable)value;
			}
		}
	}

	#endregion
}
