/*
 * Represents one line of an inventory adjustment event: an item, a location, a unit count and a
 * unit amount, plus a total kept in the inherited Amount. Mapped setters reject decimals that do
 * not fit the column precision, raise change notifications and force change detection; navigation
 * setters also keep the matching foreign-key Id in step. Explicit interface members give
 * non-nullable views that throw on null and reject the foreign-currency totals. Reverse negates
 * the line, and every Clone overload builds a new line through the copy constructor and
 * CopyEntity.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Services.API.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class InventoryAdjustmentEventLine : BusinessEventLine, ISAPIInventoryAdjustmentEventLine, IInventoryAdjustmentEventLine, ICloneable<ISAPIInventoryAdjustmentEventLine>, IFinancialInventoryEventLine, IInventoryAmountEventLine, IInventoryBasedEventLine, IFinanceLine, IDescriptionLine, IAmountsLine, ILine<InventoryAdjustmentEvent>, ILine, ICloneable<ILine>, ICloneable<InventoryAdjustmentEventLine>, IOrderedLine
	{
		private decimal? _UnitCount;
		private decimal? _UnitAmount;
		private decimal? _UnitAmountForeign;
		private int? _ItemId;
		private int? _ParentBusinessEventId;
		private int? _LocationId;
		/// <summary>
		/// Back-reference to the owning event, kept in step with that event's line set by the
		/// InventoryAdjustmentEvent setter.
		/// </summary>
		private InventoryAdjustmentEvent _InventoryAdjustmentEvent;
		[NonSerialized]
		private Location _Location;
		[NonSerialized]
		private Item _Item;
		[NonSerialized]
		public static int InventoryAdjustmentEventLine_TypeId = 26;
		/// <summary>
		/// Separate parent reference used by the ILine view; setting it does not touch
		/// _InventoryAdjustmentEvent, ParentBusinessEventId or the event's line set.
		/// </summary>
		private InventoryAdjustmentEvent _parent;
		/// <summary>
		/// Not serialized, so it is created lazily and again after deserialization.
		/// </summary>
		[NonSerialized]
		private IMutableAmount _amount;
		private void OnCreated()
		{
			// A new line starts with zero amount, unit amount and unit count rather than null, so
			// the non-nullable interface getters work before anything is assigned;
			// UnitAmountForeign stays null.
			Amount = default(decimal);
			UnitAmount = default(decimal);
			UnitCount = default(decimal);
		}
		public InventoryAdjustmentEventLine()
		{
			_InventoryAdjustmentEvent = null;
			_Location = null;
			_Item = null;
			_Type = 26;
			OnCreated();
		}
		public InventoryAdjustmentEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		[Mapped]
		[Column("UnitCount")]
		public decimal? UnitCount
		{
			get
			{
				return _UnitCount;
			}
			set
			{
				if (_UnitCount != value)
				{
					// Only non-null values are checked, and the converted result is discarded: it
					// is purely a range test for a decimal(19,6) column, so 12345678901234 (14
					// integer digits, over the 13 allowed) is rejected while 1234567.5 passes. A
					// failed check throws before any notification, leaving the stored value
					// unchanged.
					if (value.HasValue)
					{
						try
						{
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception innerException)
						{
							throw new HuxleyDataException(ExceptionCodes.FieldPrecisionNotAppropriateForDbTable, innerException);
						}
					}
					this.SendPropertyChanging();
					_UnitCount = value;
					this.SendPropertyChanged("UnitCount");
					this.ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("UnitAmount")]
		public decimal? UnitAmount
		{
			get
			{
				return _UnitAmount;
			}
			set
			{
				if (_UnitAmount != value)
				{
					// Same decimal(19,6) range test as UnitCount.
					if (value.HasValue)
					{
						try
						{
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception innerException)
						{
							throw new HuxleyDataException(ExceptionCodes.FieldPrecisionNotAppropriateForDbTable, innerException);
						}
					}
					this.SendPropertyChanging();
					_UnitAmount = value;
					this.SendPropertyChanged("UnitAmount");
					this.ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("UnitAmountForeign")]
		public decimal? UnitAmountForeign
		{
			get
			{
				return _UnitAmountForeign;
			}
			set
			{
				if (_UnitAmountForeign != value)
				{
					// Same decimal(19,6) range test, applied to the foreign unit amount.
					if (value.HasValue)
					{
						try
						{
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception innerException)
						{
							throw new HuxleyDataException(ExceptionCodes.FieldPrecisionNotAppropriateForDbTable, innerException);
						}
					}
					this.SendPropertyChanging();
					_UnitAmountForeign = value;
					this.SendPropertyChanged("UnitAmountForeign");
					this.ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("ItemId")]
		public int? ItemId
		{
			get
			{
				return _ItemId;
			}
			set
			{
				if (_ItemId != value)
				{
					this.SendPropertyChanging();
					_ItemId = value;
					this.SendPropertyChanged("ItemId");
					this.ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("ParentBusinessEventId")]
		public int? ParentBusinessEventId
		{
			get
			{
				return _ParentBusinessEventId;
			}
			set
			{
				if (_ParentBusinessEventId != value)
				{
					this.SendPropertyChanging();
					_ParentBusinessEventId = value;
					this.SendPropertyChanged("ParentBusinessEventId");
					this.ForceDetectChanges();
				}
			}
		}
		[Mapped]
		[Column("LocationId")]
		public int? LocationId
		{
			get
			{
				return _LocationId;
			}
			set
			{
				if (_LocationId != value)
				{
					this.SendPropertyChanging();
					_LocationId = value;
					this.SendPropertyChanged("LocationId");
					this.ForceDetectChanges();
				}
			}
		}
		[Mapped]
		public InventoryAdjustmentEvent InventoryAdjustmentEvent
		{
			get
			{
				_LazyLoader?.Load(this, "InventoryAdjustmentEvent");
				_LoadInvoker?.Invoke(_InventoryAdjustmentEvent);
				return _InventoryAdjustmentEvent;
			}
			set
			{
				// Keeps the old parent so the line can still be removed from that parent's set
				// after the field is cleared.
				InventoryAdjustmentEvent inventoryAdjustmentEvent = _InventoryAdjustmentEvent;
				if (inventoryAdjustmentEvent != value)
				{
					this.SendPropertyChanging();
					if (inventoryAdjustmentEvent != null)
					{
						// The field is cleared before Remove and set before Add, so if the set's
						// detach or attach callback writes this property back, it meets an equal
						// value and returns without recursing.
						_InventoryAdjustmentEvent = null;
						inventoryAdjustmentEvent.AdjustmentInventoryEventLine.Remove(this);
					}
					_InventoryAdjustmentEvent = value;
					if (value != null)
					{
						value.AdjustmentInventoryEventLine.Add(this);
						// ParentBusinessEventId follows the new parent's RealId, or becomes null
						// when detached, without raising its own change notification.
						_ParentBusinessEventId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ParentBusinessEventId = null;
					}
					this.SendPropertyChanged("InventoryAdjustmentEvent");
					this.ForceDetectChanges();
				}
			}
		}
		[Mapped]
		private Location Location
		{
			get
			{
				_LazyLoader?.Load(this, "Location");
				_LoadInvoker?.Invoke(_Location);
				return _Location;
			}
			set
			{
				if (_Location != value)
				{
					this.SendPropertyChanging();
					_Location = value;
					this.SendPropertyChanged("Location");
					if (value != null)
					{
						// LocationId is written through the field, so only "Location" is
						// announced, and it is announced before the Id changes.
						_LocationId = ((IEntityServices)value).RealId;
					}
					else
					{
						_LocationId = null;
					}
					this.ForceDetectChanges();
				}
			}
		}
		[Mapped]
		private Item Item
		{
			get
			{
				_LazyLoader?.Load(this, "Item");
				_LoadInvoker?.Invoke(_Item);
				return _Item;
			}
			set
			{
				if (_Item != value)
				{
					this.SendPropertyChanging();
					_Item = value;
					this.SendPropertyChanged("Item");
					if (value != null)
					{
						// Same Id syncing as Location: ItemId follows the item's RealId, or
						// becomes null, with no separate notification.
						_ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ItemId = null;
					}
					this.ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// Copy constructor used by every Clone overload: runs the default initialisation, then
		/// hands the source to Copy.
		/// </summary>
		protected InventoryAdjustmentEventLine(InventoryAdjustmentEventLine source) : this()
		{
			Copy(source);
		}
		int? IInventoryBasedEventLine.LocationId
		{
			get
			{
				return LocationId;
			}
			set
			{
				LocationId = value;
			}
		}
		IMutableAmount IAmountsLine.Amount => ((IInventoryAdjustmentEventLine)this).Amount;
		decimal IInventoryAmountEventLine.UnitAmount
		{
			get
			{
				if (UnitAmount.HasValue)
				{
					return UnitAmount.Value;
				}
				// This view throws a HuxleyDataException on null, whereas the
				// IInventoryAdjustmentEventLine view fails with InvalidOperationException from
				// .Value.
				throw new HuxleyDataException(ExceptionCodes.UncommittedText, "IInventoryAmountEventLine UnitAmount should not be null");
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
				// Foreign-currency amounts are not offered through this view; both directions
				// throw NotSupportedException even though a UnitAmountForeign column exists.
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}
		decimal IInventoryAmountEventLine.TotalAmount
		{
			get
			{
				// TotalAmount is the inherited Amount under another name; reading it while Amount
				// is null throws.
				if (Amount.HasValue)
				{
					return Amount.Value;
				}
				throw new HuxleyDataException(ExceptionCodes.UncommittedText, "IInventoryAmountEventLine Amount should not be null");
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
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}
		decimal IInventoryBasedEventLine.UnitCount
		{
			get
			{
				if (UnitCount.HasValue)
				{
					return UnitCount.Value;
				}
				throw new HuxleyDataException(ExceptionCodes.UncommittedText, "IInventoryBasedEventLine UnitCount should not be null");
			}
			set
			{
				UnitCount = value;
			}
		}
		public void Reverse()
		{
			// Example: Amount 50 and UnitCount 5 become -50 and -5. Amount is negated first, so a
			// null UnitCount throws after Amount has already changed sign.
			if (Amount.HasValue)
			{
				Amount = -Amount.Value;
			}
			else
			{
				throw new HuxleyDataException(ExceptionCodes.UncommittedText, "Amount should not be null");
			}
			if (UnitCount.HasValue)
			{
				((IInventoryAdjustmentEventLine)this).UnitCount = ((IInventoryAdjustmentEventLine)this).UnitCount * decimal.MinusOne;
				return;
			}
			throw new HuxleyDataException(ExceptionCodes.UncommittedText, "UnitCount should not be null");
		}
		int? IInventoryAdjustmentEventLine.ItemId
		{
			get
			{
				return ItemId;
			}
			set
			{
				ItemId = value;
			}
		}
		int? IInventoryAdjustmentEventLine.LocationId
		{
			get
			{
				return LocationId;
			}
			set
			{
				LocationId = value;
			}
		}
		decimal IInventoryAdjustmentEventLine.UnitCount
		{
			get
			{
				// Throws InvalidOperationException when UnitCount is null; the UnitAmount view
				// below behaves the same way.
				return UnitCount.Value;
			}
			set
			{
				UnitCount = value;
			}
		}
		void IInventoryAdjustmentEventLine.Reverse()
		{
			Reverse();
		}
		decimal IInventoryAdjustmentEventLine.UnitAmount
		{
			get
			{
				return UnitAmount.Value;
			}
			set
			{
				UnitAmount = value;
			}
		}
		decimal IInventoryAdjustmentEventLine.TotalAmount
		{
			get
			{
				return ((IInventoryAmountEventLine)this).TotalAmount;
			}
			set
			{
				((IInventoryAmountEventLine)this).TotalAmount = value;
			}
		}
		IMutableAmount IInventoryAdjustmentEventLine.Amount
		{
			get
			{
				// Created on first read when absent, which covers lines built by the constructors,
				// since only deserialization creates it eagerly.
				if (_amount == null)
				{
					InitializeAmount();
				}
				return _amount;
			}
		}
		private void InitializeAmount()
		{
			// The wrapper reads Amount as 0 when null, and its writes assign Amount directly.
			_amount = new MutableAmount(() => Amount.GetValueOrDefault(), _v =>
			{
				Amount = _v;
			});
		}
		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			// _amount is not serialized, so it is rebuilt here to point at the deserialized
			// instance.
			InitializeAmount();
		}
		public ISAPIInventoryAdjustmentEventLine Clone()
		{
			return new InventoryAdjustmentEventLine(this);
		}
		protected void Copy(InventoryAdjustmentEventLine other)
		{
			CopyEntity(other);
		}
		ILine ICloneable<ILine>.Clone()
		{
			// Returns the same kind of copy as the public Clone, cast to ILine.
			return (ILine)Clone();
		}
		ILineCollection ILine.Parent
		{
			get
			{
				return Parent;
			}
			set
			{
				// Casts the incoming collection; a value that is not an InventoryAdjustmentEvent
				// throws InvalidCastException, while null clears the parent.
				Parent = (InventoryAdjustmentEvent)value;
			}
		}
		public InventoryAdjustmentEvent Parent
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
		InventoryAdjustmentEventLine ICloneable<InventoryAdjustmentEventLine>.Clone()
		{
			// Same copy as the public Clone, typed as the concrete line.
			return new InventoryAdjustmentEventLine(this);
		}
	}
}
