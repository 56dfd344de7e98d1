/*
 * Defines the Entity Framework entity for one item line of a sale event. It holds the unit count,
 * unit of measure, unit and tax-inclusive amounts in base and foreign currency, the discount
 * percent, and references to an item and a location. Each mapped setter does nothing when the
 * value is unchanged. On a change it raises a changing notification, writes the field, raises a
 * changed notification and forces change detection. Explicit interface members expose the nullable
 * columns either as plain decimals, which default or throw when null, or as MutableAmount wrappers
 * that read and write through the properties.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Linq;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.Utilities.Context;

	/// <summary>
	/// Object representing an item line on a sale event.
	/// </summary>
	[Serializable]
	public class SaleEventItemLine :
		SaleEventFinancialLine,
		Services.API.Entities.ISAPISaleEventItemLine,
		BusinessLayer.API.IInventoryAmountEventLine,
		BusinessLayer.API.IInventoryBasedEventLine
	{
		/// <summary>
		/// Integer form of the line type; the constructor stores the same value in _Type.
		/// </summary>
		[NonSerialized]
		public static int SaleEventItemLine_TypeId = (int)LineType.SaleEventItemLine;

		//Field declarations
		private decimal? _UnitCount;
		private string _UnitOfMeasure;
		private decimal? _UnitAmount;
		private decimal? _UnitAmountForeign;
		private decimal _PercentDiscount;
		private int? _LocationId;
		private int? _ItemId;
		private decimal? _UnitAmountInclusive;
		private decimal? _UnitAmountInclusiveForeign;
		private Item _Item;

		/// <summary>
		/// Unlike _Item, this reference is left out of binary serialization.
		/// </summary>
		[NonSerialized]
		private Location _Location;

		/// <summary>
		/// Holds delegates that capture this line, so it is skipped by serialization and rebuilt in
		/// OnDeserialized.
		/// </summary>
		[NonSerialized]
		private IMutableAmount _totalAmount;

		[NonSerialized]
		private IMutableAmount _unitAmount;

		/// <summary>
		/// Backs ISaleEventItemLine.UnitBackOrder only; it has no column attribute, and nothing
		/// checks its range or raises change notifications for it.
		/// </summary>
		private decimal _unitBackorder = default;

		/// <summary>
		/// Sets the three amounts to zero through their setters, so a new line starts at 0 rather
		/// than null and the non-nullable interface getters do not throw on it. Each assignment
		/// also raises notifications and forces change detection.
		/// </summary>
		private void OnCreated()
		{
			this.UnitAmount = default(decimal);
			this.Amount = default(decimal);
			this.UnitCount = default(decimal);

			// The wrappers capture this line, so they can be built only once the instance exists.
			this.InitializeUnitAmount();
			this.InitializeTotalAmount();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SaleEventItemLine" /> class.
		/// </summary>
		public SaleEventItemLine()
			: base()
		{
			this._Item = null;
			this._Location = null;
			// _Type is set before OnCreated runs, so the line type is in place before the first
			// change notifications are raised.
			this._Type = (int)LineType.SaleEventItemLine;
			this.OnCreated();
		}

		/// <summary>
		/// Overload that takes EF Core's lazy-loading service. It runs the parameterless
		/// constructor first, so defaults and wrappers exist before the loaders are stored.
		/// </summary>
		public SaleEventItemLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		//Property declarations
		/// <summary>
		/// Gets / sets UnitCount
		/// </summary>
		[Mapped]
		[Column("UnitCount")]

		public decimal? UnitCount
		{
			get { return this._UnitCount; }
			set
			{
				// Nullable comparison, so assigning null over null, or the same number again,
				// raises no notifications.
				if (_UnitCount != value)
				{
					if (value != null)
					{
						try
						{
							// This call is only a check, and its result is discarded. A value
							// whose integer part needs more than 13 digits, for example
							// 12345678901234, cannot fit precision 19 with scale 6. The call then
							// throws, and the exception is rewrapped with DataValueError while the
							// field stays unchanged.
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.DataValueError, e);
						}
					}

					// The changing notification must come before the write and the changed
					// notification after it; forcing change detection lets the context see the
					// edit.
					this.SendPropertyChanging();
					this._UnitCount = value;
					this.SendPropertyChanged("UnitCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets / sets UnitOfMeasure
		/// </summary>
		[Mapped]
		[Column("UnitOfMeasure")]
		[StringLength(5)]
		public string UnitOfMeasure
		{
			get { return this._UnitOfMeasure; }
			set
			{
				// The setter does not check length; StringLength(5) acts only where validation
				// reads the attribute.
				if (this._UnitOfMeasure != value)
				{
					this.SendPropertyChanging();
					this._UnitOfMeasure = value;
					this.SendPropertyChanged("UnitOfMeasure");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets / sets UnitAmount
		/// </summary>
		[Mapped]
		[Column("UnitAmount")]

		public decimal? UnitAmount
		{
			get { return this._UnitAmount; }
			set
			{
				if (_UnitAmount != value)
				{
					if (value != null)
					{
						try
						{
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.DataValueError, e);
						}
					}

					this.SendPropertyChanging();
					this._UnitAmount = value;
					this.SendPropertyChanged("UnitAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets / sets UnitAmountForeign
		/// </summary>
		[Mapped]
		[Column("UnitAmountForeign")]

		public decimal? UnitAmountForeign
		{
			get { return this._UnitAmountForeign; }
			set
			{
				if (_UnitAmountForeign != value)
				{
					if (value != null)
					{
						try
						{
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.DataValueError, e);
						}
					}

					this.SendPropertyChanging();
					this._UnitAmountForeign = value;
					this.SendPropertyChanged("UnitAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets / sets PercentDiscount
		/// </summary>
		[Mapped]
		[Column("PercentDiscount")]

		public decimal PercentDiscount
		{
			get { return this._PercentDiscount; }
			set
			{
				if (_PercentDiscount != value)
				{
					try
					{
						// This check runs on every change because PercentDiscount is non-nullable.
						// It bounds only digit count, not the percentage range.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (Exception e)
					{
						throw new HuxleyDataException(ExceptionCodes.DataValueError, e);
					}

					this.SendPropertyChanging();
					this._PercentDiscount = value;
					this.SendPropertyChanged("PercentDiscount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets / sets LocationId
		/// </summary>
		[Mapped]
		[Column("LocationId")]

		public int? LocationId
		{
			get { return this._LocationId; }
			set
			{
				if (_LocationId != value)
				{
					// Only the id changes here; _Location is not cleared or replaced, so the id
					// and the loaded reference can differ until Location is set or reloaded.
					this.SendPropertyChanging();
					this._LocationId = value;
					this.SendPropertyChanged("LocationId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets / sets ItemId
		/// </summary>
		[Mapped]
		[Column("ItemId")]

		public int? ItemId
		{
			get { return this._ItemId; }
			set
			{
				if (_ItemId != value)
				{
					this.SendPropertyChanging();
					this._ItemId = value;
					this.SendPropertyChanged("ItemId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets / sets UnitAmountInclusive
		/// </summary>
		[Mapped]
		[Column("UnitAmountInclusive")]

		public decimal? UnitAmountInclusive
		{
			get { return this._UnitAmountInclusive; }
			set
			{
				if (_UnitAmountInclusive != value)
				{
					if (value != null)
					{
						try
						{
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.DataValueError, e);
						}
					}

					this.SendPropertyChanging();
					this._UnitAmountInclusive = value;
					this.SendPropertyChanged("UnitAmountInclusive");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets / sets UnitAmountInclusiveForeign
		/// </summary>
		[Mapped]
		[Column("UnitAmountInclusiveForeign")]

		public decimal? UnitAmountInclusiveForeign
		{
			get { return this._UnitAmountInclusiveForeign; }
			set
			{
				if (_UnitAmountInclusiveForeign != value)
				{
					if (value != null)
					{
						try
						{
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.DataValueError, e);
						}
					}

					this.SendPropertyChanging();
					this._UnitAmountInclusiveForeign = value;
					this.SendPropertyChanged("UnitAmountInclusiveForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets / sets Item
		/// </summary>
		[Mapped]

		public Item Item
		{
			get
			{
				// When a lazy loader was injected, the navigation is loaded first. The current
				// field value is then handed to the load invoker. Either step is skipped when its
				// service is null.
				_LazyLoader?.Load(this, nameof(Item));
				_LoadInvoker?.Invoke(_Item);
				return this._Item;
			}
			set
			{
				Item oldParent = this._Item;
				// Reference comparison, so assigning the same Item instance again does nothing.
				if (!Object.ReferenceEquals(oldParent, value))
				{
					this.SendPropertyChanging();
					if (oldParent != null)
					{
						// The field is cleared before this line is removed from the old item's
						// SaleEventItemLine collection. The new item's collection then receives
						// the line.
						this._Item = null;
						oldParent.SaleEventItemLine.Remove(this);
					}
					this._Item = value;
					if (value != null)
					{
						value.SaleEventItemLine.Add(this);
						// ItemId is written to its field directly, so only the Item notification
						// is raised, not an ItemId one. Assigning null clears ItemId.
						_ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ItemId = null;
					}
					this.SendPropertyChanged("Item");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Gets / sets Location
		/// </summary>
		[Mapped]

		private Location Location
		{
			get
			{
				_LazyLoader?.Load(this, nameof(Location));
				_LoadInvoker?.Invoke(_Location);
				return this._Location;
			}
			set
			{
				// Unlike Item, this setter keeps no collection on the other side. The changed
				// notification is raised before _LocationId is updated.
				if (!Object.ReferenceEquals(this._Location, value))
				{
					this.SendPropertyChanging();
					this._Location = value;
					this.SendPropertyChanged("Location");
					if (value != null)
					{
						_LocationId = ((IEntityServices)value).RealId;
					}
					else
					{
						_LocationId = null;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Do not use.  Infrastructure constructor.
		/// </summary>
		protected SaleEventItemLine(SaleEventItemLine other) : this()
		{
			// Runs the parameterless constructor, then takes field values from other via Copy;
			// Clone uses this.
			this.Copy(other);
		}

		decimal VALNEVIK.Huxley.API.Entities.Lines.IVoucherItemLine.UnitCount
		{
			// Returns 0 for a null count, whereas the IItemLine and IInventoryBasedEventLine
			// versions throw.
			get { return UnitCount.GetValueOrDefault(); }
			set { UnitCount = value; }
		}

		IMutableAmount VALNEVIK.Huxley.API.Entities.Lines.IVoucherItemLine.UnitAmount
		{
			get
			{
				// A new wrapper is built on every read. Its getter delegate reads
				// UnitAmount.Value, which throws InvalidOperationException while UnitAmount is
				// null.
				InitializeUnitAmount();
				return _unitAmount;
			}
		}

		decimal? VALNEVIK.Huxley.API.Entities.Lines.IVoucherItemLine.UnitAmountForeign
		{
			get => UnitAmountForeign;
			set => UnitAmountForeign = value;
		}

		IMutableAmount VALNEVIK.Huxley.API.Entities.Lines.IVoucherItemLine.TotalAmount
		{
			get
			{
				InitializeTotalAmount();
				return this._totalAmount;
			}
		}

		decimal? VALNEVIK.Huxley.API.Entities.Lines.IVoucherItemLine.TotalAmountForeign
		{
			// The foreign total is the base class's AmountForeign column.
			get => AmountForeign;
			set => AmountForeign = value;
		}

		decimal VALNEVIK.Huxley.API.Entities.Lines.ISaleEventItemLine.UnitBackOrder
		{
			get { return _unitBackorder; }
			set { _unitBackorder = value; }
		}

		public override Services.API.Entities.ISAPISaleEventLineBase Clone()
		{
			return new SaleEventItemLine(this);
		}

		/// <summary>
		/// Negates the values of this line
		/// </summary>
		public override void Reverse()
		{
			base.Reverse();

			// Runs after base.Reverse, and only the count changes sign here, e.g. 3 becomes -3.
			// With a null count the exception comes after the base reversal has already been
			// applied.
			if (UnitCount.HasValue)
			{
				UnitCount = -UnitCount.Value;
				return;
			}

			throw new HuxleyDataException(ExceptionCodes.BusinessObjectNotValid, $"{nameof(UnitCount)} should not be null");
		}

		decimal BusinessLayer.API.IInventoryBasedEventLine.UnitCount
		{
			get
			{
				// Throws rather than returning 0, unlike IVoucherItemLine.UnitCount.
				if (UnitCount.HasValue)
				{
					return UnitCount.Value;
				}

				throw new HuxleyDataException(ExceptionCodes.BusinessObjectNotValid, $"IInventoryBasedEventLine {nameof(UnitCount)} should not be null");
			}
			set { UnitCount = value; }
		}

		decimal VALNEVIK.Huxley.API.Entities.Lines.IItemLine.UnitAmount
		{
			get
			{
				if (UnitAmount.HasValue)
				{
					return UnitAmount.Value;
				}

				throw new HuxleyDataException(ExceptionCodes.BusinessObjectNotValid, $"IItemLine {nameof(UnitAmount)} should not be null");
			}
			set { UnitAmount = value; }
		}

		decimal VALNEVIK.Huxley.API.Entities.Lines.IItemLine.UnitCount
		{
			get
			{
				if (UnitCount.HasValue)
				{
					return UnitCount.Value;
				}

				throw new HuxleyDataException(ExceptionCodes.BusinessObjectNotValid, $"IItemLine {nameof(UnitCount)} should not be null");
			}
			set { UnitCount = value; }
		}

		decimal BusinessLayer.API.IInventoryAmountEventLine.UnitAmount
		{
			get
			{
				if (UnitAmount.HasValue)
				{
					return UnitAmount.Value;
				}

				throw new HuxleyDataException(ExceptionCodes.BusinessObjectNotValid, $"IInventoryAmountEventLine {nameof(UnitAmount)} should not be null");
			}
			set { UnitAmount = value; }
		}

		decimal? BusinessLayer.API.IInventoryAmountEventLine.UnitAmountForeign
		{
			get => UnitAmountForeign;
			set => UnitAmountForeign = value;
		}

		decimal BusinessLayer.API.IInventoryAmountEventLine.TotalAmount
		{
			get
			{
				// The inventory total is the base class's Amount; null makes the getter throw.
				if (Amount.HasValue)
				{
					return Amount.Value;
				}

				throw new HuxleyDataException(ExceptionCodes.BusinessObjectNotValid, $"IInventoryAmountEventLine {nameof(Amount)} should not be null");
			}
			set { Amount = value; }
		}

		decimal? BusinessLayer.API.IInventoryAmountEventLine.TotalAmountForeign
		{
			get => AmountForeign;
			set => AmountForeign = value;
		}

		private void InitializeTotalAmount()
		{
			// The wrapper stores no value of its own; both delegates go through the Amount
			// property, so reads stay in step and writes get the usual notifications.
			_totalAmount = new MutableAmount(
				() => this.Amount.Value,
				v => this.Amount = v);
		}

		private void InitializeUnitAmount()
		{
			_unitAmount = new MutableAmount(
				() => this.UnitAmount.Value,
				v => this.UnitAmount = v);
		}

		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
		{
			// Binary deserialization does not run constructors, so without this step both
			// non-serialized wrappers would stay null.
			this.InitializeTotalAmount();
			this.InitializeUnitAmount();
		}

		/// <summary>
		/// Creates a new SaleEventItemLine based on dynamic
		/// </summary> 
		/// <param name="businessEventLine">Other BusinessEventLine instance. Sufficiently dynamic to avoid referencing IAPI</param>
		/// <returns>New instance</returns>
		internal static new SaleEventItemLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
		{
			// The initializer writes backing fields directly, so these values get no range check,
			// notifications or forced change detection. OnCreated still runs first through the
			// constructor. Each dynamic value is converted at run time, and a type that cannot
			// convert to the field's type throws RuntimeBinderException.
			var am = new SaleEventItemLine
			{
				_RecordID = businessEventLine.RecordID,
				_UnitCount = businessEventLine.UnitCount,
				_UnitAmount = businessEventLine.UnitAmount,
				_UnitAmountForeign = businessEventLine.UnitAmountForeign,
				_UnitAmountInclusive = businessEventLine.UnitAmountInclusive,
				_UnitAmountInclusiveForeign = businessEventLine.UnitAmountInclusiveForeign,
				_PercentDiscount = businessEventLine.PercentDiscount,
				_LocationId = businessEventLine.LocationId,
				_ItemId = businessEventLine.ItemId,
				_UnitOfMeasure = businessEventLine.UnitOfMeasure,
			};

			// The base class fills the shared line fields and the tax transaction from the same
			// dynamic source.
			SaleEventLineBase.CreateFromDynamic(am, businessEventLine, taxTransaction);

			return am;
		}
	}
}
