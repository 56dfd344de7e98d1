/*
 * Persists a sale event item line template: unit count, unit amount, foreign unit amount, percent
 * discount and the item and location keys, plus private Item and Location navigations. Each
 * decimal setter checks that the value fits precision 19, scale 6. Each setter that changes a
 * value raises property changing and changed notifications, then forces change detection. The Item
 * setter keeps the item's SaleEventItemLineTemplate collection and ItemId in step with the
 * navigation. A mutable amount wrapper over UnitAmount is rebuilt after construction and after
 * deserialization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

[Serializable]
public class SaleEventItemLineTemplate : SaleEventFinancialLineTemplate, ISAPISaleEventItemLineTemplate,
	ISaleEventItemLineTemplate, IItemLine
{
	/// <summary>
	/// Setting UnitAmount to zero means the interface getters that reject a null unit amount work
	/// on a new instance. The wrapper is built last, once the property it reads already holds a
	/// value.
	/// </summary>
	private void OnCreated()
	{
		this.UnitAmount = 0.0M;
		this.Amount = 0.0M;
		InitializeUnitAmount();
	}
	
	public SaleEventItemLineTemplate()
	{
		_Location = null;
		_Item = null;
		// This matches SaleEventItemLineTemplate_TypeId at the end of the class.
		_Type = 19;
		OnCreated();
	}
	
	
	/// <summary>
	/// Chaining to this() sets the defaults first, and only then attaches the loaders used by the
	/// navigation getters.
	/// </summary>
	public SaleEventItemLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
	{
		_LazyLoader = lazyLoader;
		_LoadInvoker = loadInvoker;
	}
	
	
	private decimal? _UnitCount;
	[Mapped]
	[Column("UnitCount")]
	public decimal? UnitCount
	{
		get => _UnitCount;
		
		set
		{
			if (_UnitCount != value)
			{
				if (value.HasValue)
				{
					try
					{
						// The converted result is discarded, so this call is only a range check.
						// Scale 6 leaves 13 integer digits, so a value such as 10^13 overflows
						// here and is reported as DecimalPrecisionOutOfRange.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DecimalPrecisionOutOfRange, ex);
					}
				}
				SendPropertyChanging();
				_UnitCount = value;
				SendPropertyChanged("UnitCount");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	#region IItemLine
	decimal IItemLine.UnitAmount
	{
		// A null unit amount throws here instead of being read as zero, because this interface
		// exposes a non-nullable decimal.
		get { if (UnitAmount.HasValue) return UnitAmount.Value; else throw new HuxleyDataException(ExceptionCodes.NullObject, "IItemLine UnitAmount should not be null"); }
		set { UnitAmount = value; }
	}
	decimal IItemLine.UnitCount
	{
		get { if (UnitCount.HasValue) return UnitCount.Value; else throw new HuxleyDataException(ExceptionCodes.NullObject, "IItemLine UnitCount should not be null"); }
		set { UnitCount = value; }
	}
	#endregion IItemLine

	private string _UnitOfMeasure;
	[Mapped]
	[StringLength(5)]
	[Column("UnitOfMeasure")]
	public string UnitOfMeasure
	{
		get => _UnitOfMeasure;
		
		set
		{
			if (_UnitOfMeasure != value)
			{
				SendPropertyChanging();
				_UnitOfMeasure = value;
				SendPropertyChanged("UnitOfMeasure");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	private decimal? _UnitAmount;
	[Mapped]
	[Column("UnitAmount")]
	public decimal? UnitAmount
	{
		get => _UnitAmount;
		
		set
		{
			if (_UnitAmount != value)
			{
				if (value.HasValue)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DecimalPrecisionOutOfRange, ex);
					}
				}
				SendPropertyChanging();
				_UnitAmount = value;
				SendPropertyChanged("UnitAmount");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	/// <summary>
	/// Domain object <see cref="IMutableAmount"/> for <see cref="UnitAmount"/>.
	/// </summary>
	IMutableAmount ISaleEventItemLineTemplate.UnitAmount => _unitAmount;

	/// <summary>
	/// Like the IItemLine view, this throws when UnitCount is null, and the setter goes through the
	/// validating property.
	/// </summary>
	decimal ISaleEventItemLineTemplate.UnitCount
	{
		get
		{
			if (UnitCount.HasValue)
				return UnitCount.Value;
			throw new HuxleyDataException(ExceptionCodes.NullObject,
										  $"{nameof(ISaleEventItemLineTemplate)} {nameof(
											   SaleEventItemLineTemplate.UnitCount)} "
										  + "should not be null");
		}
		set => UnitCount = value;
	}

	private decimal? _UnitAmountForeign;
	[Mapped]
	[Column("UnitAmountForeign")]
	public decimal? UnitAmountForeign
	{
		get => _UnitAmountForeign;
		
		set
		{
			if (_UnitAmountForeign != value)
			{
				if (value.HasValue)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DecimalPrecisionOutOfRange, ex);
					}
				}
				SendPropertyChanging();
				_UnitAmountForeign = value;
				SendPropertyChanged("UnitAmountForeign");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	private decimal _PercentDiscount;
	[Mapped]
	[Column("PercentDiscount")]
	public decimal PercentDiscount
	{
		get => _PercentDiscount;
		
		set
		{
			if (_PercentDiscount != value)
			{
				try
				{
					SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.DecimalPrecisionOutOfRange, ex);
				}
				SendPropertyChanging();
				_PercentDiscount = value;
				SendPropertyChanged("PercentDiscount");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	private int? _ItemId;
	[Mapped]
	[Column("ItemId")]
	public int? ItemId
	{
		get => _ItemId;
		
		set
		{
			if (_ItemId != value)
			{
				SendPropertyChanging();
				_ItemId = value;
				SendPropertyChanged("ItemId");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	private int? _LocationId;
	[Mapped]
	[Column("LocationId")]
	public int? LocationId
	{
		get => _LocationId;
		
		set
		{
			if (_LocationId != value)
			{
				SendPropertyChanging();
				_LocationId = value;
				SendPropertyChanged("LocationId");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	[NonSerialized]
	private Location _Location;
	[Mapped]
	private Location Location
	{
		get
		{
			// The lazy loader fills _Location first, so the load invoker receives the loaded value
			// instead of a stale null.
			_LazyLoader?.Load(this, nameof(Location));
			_LoadInvoker?.Invoke(_Location);
			return _Location;
		}
		
		set
		{
			if (_Location != value)
			{
				SendPropertyChanging();
				_Location = value;
				SendPropertyChanged("Location");
				// The foreign key is written to its backing field directly, so LocationId raises
				// no change notification of its own and takes the entity's RealId.
				if (value != null)
					_LocationId = ((IEntityServices)value).RealId;
				else
					_LocationId = null;
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	[NonSerialized]
	private Item _Item;
	[Mapped]
	private Item Item
	{
		get
		{
			_LazyLoader?.Load(this, nameof(Item));
			_LoadInvoker?.Invoke(_Item);
			return _Item;
		}
		
		set
		{
			// The old parent is captured and _Item is cleared before the removal, so the field no
			// longer points at the old item while that item's collection is changed.
			Item currentParent = _Item;
			if (currentParent != value)
			{
				SendPropertyChanging();
				
				if (currentParent != null)
				{
					_Item = null;
					currentParent.SaleEventItemLineTemplate.Remove(this);
				}

				_Item = value;
				if (value != null)
				{
					// The line joins the new item's collection and copies its RealId. Setting null
					// clears ItemId instead.
					value.SaleEventItemLineTemplate.Add(this);
					_ItemId = ((IEntityServices)value).RealId;
				}
				else
				{
					_ItemId = null;
				}
				
				SendPropertyChanged("Item");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	
	protected SaleEventItemLineTemplate(SaleEventItemLineTemplate other) : this()
	{
		Copy(other);
	}

	[NonSerialized]
	private IMutableAmount _unitAmount;

	private void InitializeUnitAmount()
	{
		// The getter uses Nullable.Value, which throws InvalidOperationException when UnitAmount
		// is null. The setter goes through the property, so validation and notifications still
		// apply.
		_unitAmount = new MutableAmount(
			getter: () => UnitAmount!.Value,
			setter: _v => UnitAmount = _v);
	}
	
	/// <summary>
	/// _unitAmount is not serialized, so a deserialized instance has no wrapper until this method
	/// rebuilds it.
	/// </summary>
	[OnDeserialized]
	// ReSharper disable once UnusedMember.Local
	private void OnDeserialized(StreamingContext streamingContext)
	{
		InitializeUnitAmount();
	}

	public override ISAPISaleEventLineTemplateBase Clone()
	{
		// The copy constructor runs this() before Copy, so the clone gets its own wrapper bound to
		// itself rather than one that reads the source line.
		return new SaleEventItemLineTemplate(this);
	}

	[NonSerialized]
	public static Int32 SaleEventItemLineTemplate_TypeId = 19;
}
