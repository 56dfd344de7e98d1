/*
 * Represents a stored purchase-event line for an inventory item. On top of the inherited
 * financial-line fields it holds unit count, unit price (local, foreign and tax-inclusive),
 * percent discount, and item and location ids. Each mapped setter does nothing when the value is
 * unchanged, checks that decimals fit SQL decimal(19,6), then sends changing and changed
 * notifications and calls ForceDetectChanges. Item and Location load through the injected loader
 * and copy the related RealId into the id fields when assigned. Interface views turn the nullable
 * columns into plain decimals that throw when null; CreateFromDynamic fills fields directly from a
 * dynamic record.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.Serialization;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()]
	public class PurchaseEventItemLine : PurchaseEventFinancialLine, ISAPIPurchaseEventItemLine , IInventoryAmountEventLine , IInventoryBasedEventLine
	{
		#region Members
		
		private System.Nullable<decimal> _UnitCount;
		private System.String _UnitOfMeasure;
		private System.Nullable<decimal> _UnitAmount;
		private System.Nullable<decimal> _UnitAmountForeign;
		private decimal _PercentDiscount;
		private System.Nullable<int> _ItemId;
		private System.Nullable<int> _LocationId;
		private System.Nullable<decimal> _UnitAmountInclusive;
		private System.Nullable<decimal> _UnitAmountInclusiveForeign;
		/// <summary>
		/// These navigation and wrapper fields are left out of binary serialization, so they come
		/// back null after deserialization; only the two amount wrappers are rebuilt in
		/// OnDeserialized.
		/// </summary>
		[NonSerialized()] 
		private Location _Location;
		[NonSerialized()]
		private Item _Item;
		[NonSerialized()]
		private IMutableAmount _totalAmount;
		[NonSerialized()]
		private IMutableAmount _unitAmount;
		#endregion
		#region Event Handlers

		/// <summary>
		/// Sets UnitAmount, UnitCount and Amount to zero through their setters, so a new line
		/// starts at 0 instead of null and the non-nullable interface getters do not throw. Because
		/// the old values are null, each assignment counts as a change and sends notifications. The
		/// handler is attached only afterwards, so it does not see these three defaults.
		/// </summary>
		private void OnCreated()
		{
	
			decimal val_0 = new decimal();
			UnitAmount = val_0;
	
			decimal val_1 = new decimal();
			UnitCount = val_1;
	
			decimal val_2 = new decimal();
			Amount = val_2;
			PropertyChanged += OnPropertyChangedEvent;
		}
		#endregion

		#region constructors

		/// <summary>
		/// The type code 13 written to _Type matches PurchaseEventItemLine_TypeId below.
		/// </summary>
		public PurchaseEventItemLine() : base()

		{
			_Location = null;
			_Item = null;
			_Type = (byte) 13;
			OnCreated();
		}
		
		/// <summary>
		/// Chains to the parameterless constructor first, so the zero defaults are set while
		/// _LazyLoader and _LoadInvoker are still unassigned.
		/// </summary>
		public PurchaseEventItemLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion
		#region backlink properties
		#region Properties
		[Mapped]
		[Column("UnitCount")]
		public System.Nullable<decimal> UnitCount
		{
			get
			{
				return _UnitCount;
			}
			set
			{
				System.Nullable<decimal> _oldValue = _UnitCount;
				// Compares both the value and HasValue, so null to 0 is a change: both
				// GetValueOrDefault calls give 0, but HasValue differs.
				if ((_oldValue.GetValueOrDefault() != value.GetValueOrDefault() || _oldValue.HasValue != value.HasValue))
				{
					if (value.HasValue)
					{
						try
						{
							// The converted value is discarded; the call only tests whether the
							// value fits precision 19, scale 6, which leaves 13 integer digits.
							// 1234567890123 passes, and a 14-digit integer part fails and is
							// rethrown as DecimalOutOfRange.
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.DecimalOutOfRange, ex);
						}
					}
					// Changing is sent before the field is written and changed after it; change
					// detection is forced last, once the new value is in place.
					SendPropertyChanging();
					_UnitCount = value;
					SendPropertyChanged("UnitCount");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Unit of Measure length is 5.
		/// </summary>
		[Mapped]
		[StringLength(5)]
		[Column("UnitOfMeasure")]
		public System.String UnitOfMeasure
		{
			get
			{
				return _UnitOfMeasure;
			}
			set
			{
				// Uses string equality only; the StringLength(5) limit is not checked in this
				// setter.
				if (_UnitOfMeasure != value)
				{
					SendPropertyChanging();
					_UnitOfMeasure = value;
					SendPropertyChanged("UnitOfMeasure");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("UnitAmount")]
		public System.Nullable<decimal> UnitAmount
		{
			get
			{
				return _UnitAmount;
			}
			set
			{
				System.Nullable<decimal> _oldValue = _UnitAmount;
				if ((_oldValue.GetValueOrDefault() != value.GetValueOrDefault() || _oldValue.HasValue != value.HasValue))
				{
					if (value.HasValue)
					{
						try
						{
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.DecimalOutOfRange, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmount = value;
					SendPropertyChanged("UnitAmount");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("UnitAmountForeign")]
		public System.Nullable<decimal> UnitAmountForeign
		{
			get
			{
				return _UnitAmountForeign;
			}
			set
			{
				System.Nullable<decimal> _oldValue = _UnitAmountForeign;
				if ((_oldValue.GetValueOrDefault() != value.GetValueOrDefault() || _oldValue.HasValue != value.HasValue))
				{
					if (value.HasValue)
					{
						try
						{
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.DecimalOutOfRange, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmountForeign = value;
					SendPropertyChanged("UnitAmountForeign");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("PercentDiscount")]
		public decimal PercentDiscount
		{
			get
			{
				return _PercentDiscount;
			}
			set
			{
				// PercentDiscount is non-nullable, so every changed value goes through the range
				// check, with no HasValue branch.
				if (_PercentDiscount != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DecimalOutOfRange, ex);
					}
					SendPropertyChanging();
					_PercentDiscount = value;
					SendPropertyChanged("PercentDiscount");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("ItemId")]
		public System.Nullable<int> ItemId
		{
			get
			{
				return _ItemId;
			}
			set
			{
				System.Nullable<int> _oldValue = _ItemId;
				// Only the id changes here; a loaded _Item is left as it was and is not cleared.
				if ((_oldValue.GetValueOrDefault() != value.GetValueOrDefault() || _oldValue.HasValue != value.HasValue))
				{
					SendPropertyChanging();
					_ItemId = value;
					SendPropertyChanged("ItemId");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("LocationId")]
		public System.Nullable<int> LocationId
		{
			get
			{
				return _LocationId;
			}
			set
			{
				System.Nullable<int> _oldValue = _LocationId;
				// As with ItemId, this setter changes only the id field and leaves a loaded
				// _Location untouched.
				if ((_oldValue.GetValueOrDefault() != value.GetValueOrDefault() || _oldValue.HasValue != value.HasValue))
				{
					SendPropertyChanging();
					_LocationId = value;
					SendPropertyChanged("LocationId");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("UnitAmountInclusive")]
		public System.Nullable<decimal> UnitAmountInclusive
		{
			get
			{
				return _UnitAmountInclusive;
			}
			set
			{
				System.Nullable<decimal> _oldValue = _UnitAmountInclusive;
				if ((_oldValue.GetValueOrDefault() != value.GetValueOrDefault() || _oldValue.HasValue != value.HasValue))
				{
					if (value.HasValue)
					{
						try
						{
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.DecimalOutOfRange, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmountInclusive = value;
					SendPropertyChanged("UnitAmountInclusive");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("UnitAmountInclusiveForeign")]
		public System.Nullable<decimal> UnitAmountInclusiveForeign
		{
			get
			{
				return _UnitAmountInclusiveForeign;
			}
			set
			{
				System.Nullable<decimal> _oldValue = _UnitAmountInclusiveForeign;
				if ((_oldValue.GetValueOrDefault() != value.GetValueOrDefault() || _oldValue.HasValue != value.HasValue))
				{
					if (value.HasValue)
					{
						try
						{
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.DecimalOutOfRange, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmountInclusiveForeign = value;
					SendPropertyChanged("UnitAmountInclusiveForeign");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Location stocked-into.
		/// </summary>
		[Mapped]
		Location Location
		{
			// Declared with no access modifier, so this property is private to the class. Each
			// read asks the lazy loader for "Location" and then hands the current field, which may
			// be null, to the load invoker.
			get
			{
				if (_LazyLoader != null) _LazyLoader.Load(this, "Location");
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_Location);
				return _Location;
			}
			set
			{
				Location _oldValue = _Location;
				if (_oldValue != value)
				{
					SendPropertyChanging();
					_Location = value;
					SendPropertyChanged("Location");
					
					// Writes _LocationId directly with the related entity's RealId, after the
					// Location notification. No separate LocationId notification or range check
					// happens.
					if (value != null)
						_LocationId = ((IEntityServices)value).RealId;
					else
						_LocationId = null;
					(this as IEntityServices).ForceDetectChanges();
			    }
			}
		}
		
		[Mapped]
		public Item Item
		{
			get
			{
				if (_LazyLoader != null) _LazyLoader.Load(this, "Item");
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_Item);
				return _Item;
			}
			set
			{
				Item _oldValue = _Item;
				if (_oldValue != value)
				{
					SendPropertyChanging();
					// _Item is cleared before the old item's collection is updated, so during that
					// Remove this line no longer points at the old item.
					if (_oldValue != null)
					{
						_Item = null;
						_oldValue.PurchaseEventItemLine.Remove(this);
					}
					_Item = value;
					if (value != null)
					{
						// Joins the new item's collection and takes its RealId. The changed
						// notification is sent only after both collections and the id are updated.
						value.PurchaseEventItemLine.Add(this);
						_ItemId = ((IEntityServices)value).RealId;
					}
					else
						_ItemId = null;
					SendPropertyChanged("Item");
					(this as IEntityServices).ForceDetectChanges();
			    }
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// this() first applies the zero defaults, then Copy overwrites the fields from the source
		/// line; Clone uses this path.
		/// </summary>
		protected PurchaseEventItemLine(PurchaseEventItemLine other) : this()
		{
			Copy(other);
		}

		#endregion
		
		#region IInventoryAmountEventLine
		
		/// <summary>
		/// Exposes the nullable column as a plain decimal: reading null throws NullMappingProp, and
		/// writes go through the validating UnitAmount setter.
		/// </summary>
		decimal IInventoryAmountEventLine.UnitAmount
		{
			get
			{
				if (UnitAmount.HasValue)
					return UnitAmount.Value;
				else
					throw new HuxleyDataException(ExceptionCodes.NullMappingProp, "IInventoryAmountEventLine UnitAmount should not be null");
			}
			set
			{
				UnitAmount = value;
			}
		}

    	decimal? IInventoryAmountEventLine.UnitAmountForeign
		{
			get
			{
				return UnitAmountForeign;
			}
			
			set
			{	UnitAmountForeign = value;	
			}
		}

		/// <summary>
		/// The interface's total maps to the inherited Amount column, not to a field of this class.
		/// </summary>
		decimal IInventoryAmountEventLine.TotalAmount
		{
			get
			{
				if (Amount.HasValue)
					return Amount.Value;
				else
					throw new HuxleyDataException(ExceptionCodes.NullMappingProp, "IInventoryAmountEventLine Amount should not be null");
			}
			set
			{
				Amount = value;
			}
		}

		decimal? IInventoryAmountEventLine.TotalAmountForeign
		{
			get
			{
				return AmountForeign;
			}
			
			set
			{	AmountForeign = value;	
			}
		}
		#endregion
		
		#region ISAPIPurchaseEventItemLine
		#region ICloneable<ISAPIPurchaseEventLineBase> Members

		public override ISAPIPurchaseEventLineBase Clone()
		{
			return new PurchaseEventItemLine(this);
		}
		
		#endregion
		#endregion
		#region IVoucherItemLine

		/// <summary>
		/// Reverses the line for credit transactions.
		/// Sales and Purchase bll's need to override this method to reverse amounts
		/// where appropriate, e.g. to make the Amount or UnitAmount negative
		/// </summary>
		public override void Reverse()
		{
			// The base reversal runs first, then UnitCount is negated through the interface view
			// (5 becomes -5). That view throws NullMappingProp if UnitCount is null.
			base.Reverse();

			// Changing transaction amounts
			((IVoucherItemLine)this).UnitCount = ((IVoucherItemLine)this).UnitCount * decimal.MinusOne;
		}
		#endregion
		#region ISAPIPurchaseEventFinancialLine
		
		decimal IVoucherItemLine.UnitCount
		{
			get
			{
				if (UnitCount.HasValue)
					return UnitCount.Value;
				else
					throw new HuxleyDataException(ExceptionCodes.NullMappingProp, "IPurchaseEventItemLine UnitCount should not be null");
			}
			set
			{
				UnitCount = value;
			}
		}

		/// <summary>
		/// Returns a live wrapper over UnitAmount rather than a snapshot. Reading through it when
		/// UnitAmount is null fails with Nullable.Value's InvalidOperationException, not
		/// NullMappingProp.
		/// </summary>
		IMutableAmount IVoucherItemLine.UnitAmount
		{
    		get
			{
				if (_unitAmount == null)
					InitializeUnitAmount();

				return _unitAmount;			
			}
    	}
    
		decimal? IVoucherItemLine.UnitAmountForeign
		{
			get
			{
				return UnitAmountForeign;
			}
			
			set
			{	UnitAmountForeign = value;	
			}
		}

		/// <summary>
		/// Same lazy wrapper pattern as the unit amount, but bound to the inherited Amount
		/// property.
		/// </summary>
		public IMutableAmount TotalAmount
		{
    		get
			{
				if (_totalAmount == null)
					InitializeTotalAmount();

				return _totalAmount;			
			}
    	}
    
		decimal? IVoucherItemLine.TotalAmountForeign
		{
			get
			{
				return AmountForeign;
			}
			
			set
			{	AmountForeign = value;	
			}
		}
		
		decimal IItemLine.UnitAmount
		{
			get
			{
				if (UnitAmount.HasValue)
					return UnitAmount.Value;
				else
					throw new HuxleyDataException(ExceptionCodes.NullMappingProp, "IItemLine UnitAmount should not be null");
			}
			set
			{
				UnitAmount = value;
			}
		}

		decimal IItemLine.UnitCount
		{
			get
			{
				if (UnitCount.HasValue)
					return UnitCount.Value;
				else
					throw new HuxleyDataException(ExceptionCodes.NullMappingProp, "IItemLine UnitCount should not be null");
			}
			set
			{
				UnitCount = value;
			}
		}
		
		
		decimal IInventoryBasedEventLine.UnitCount
		{
			get
			{
				if (UnitCount.HasValue)
					return UnitCount.Value;
				else
					throw new HuxleyDataException(ExceptionCodes.NullMappingProp, "IInventoryBasedEventLine UnitCount should not be null");
			}
			set
			{
				UnitCount = value;
			}
		}
		
		
		private void InitializeUnitAmount()
		{
			// The lambdas capture this, so the wrapper always reads the current UnitAmount, and
			// writes go through its validating setter.
			_unitAmount = new MutableAmount(
				() => UnitAmount.Value,
				x => UnitAmount = x);
		}

		[OnDeserialized()]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
		{
			InitializeUnitAmount();
			InitializeTotalAmount();
		}
		
		private void InitializeTotalAmount()
		{
			_totalAmount = new MutableAmount(
				() => Amount.Value,
				x => Amount = x);
		}

		/// <summary>
		/// Builds a line from a dynamic record by writing backing fields directly. This skips the
		/// range checks, notifications and change detection, and it overwrites the zero defaults
		/// set by the constructor. A missing or incompatible member fails at run time through
		/// dynamic binding. The base CreateFromDynamic then fills the inherited fields and tax
		/// data.
		/// </summary>
		internal static PurchaseEventItemLine CreateFromDynamic(
			dynamic businessEventLine,
			TaxTransaction taxTransaction)
		{
			var result = new PurchaseEventItemLine();

			result._RecordID = businessEventLine.RecordID;
			result._UnitCount = businessEventLine.UnitCount;
			result._UnitAmount = businessEventLine.UnitAmount;
			result._UnitAmountForeign = businessEventLine.UnitAmountForeign;
			result._UnitAmountInclusive = businessEventLine.UnitAmountInclusive;
			result._UnitAmountInclusiveForeign = businessEventLine.UnitAmountInclusiveForeign;
			result._PercentDiscount = businessEventLine.PercentDiscount;
			result._LocationId = businessEventLine.LocationId;
			result._ItemId = businessEventLine.ItemId;
			result._UnitOfMeasure = businessEventLine.UnitOfMeasure;

			PurchaseEventFinancialLine.CreateFromDynamic(result, businessEventLine, taxTransaction);

			return result;
		}

		#endregion
		#endregion
		/// <summary>
		/// The type id 13 here is the same value the constructor writes into _Type.
		/// </summary>
		[NonSerialized]
		public static int PurchaseEventItemLine_TypeId = 13;	
				/// <summary>
				/// Reads and writes the inherited LineNumber under a type-specific name.
				/// </summary>
				public int PurchaseEventItemLineLineNumber
		{
			get
			{
				return LineNumber;
			}
			set
			{
				LineNumber = value;
			}
		}
}
}
