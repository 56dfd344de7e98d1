/*
 * Represents one line of a build-item event: a unit count, unit amount, foreign unit amount, item
 * id, location id and parent event id, each stored in a backing field. Each property setter skips
 * unchanged values, raises change notifications and calls ForceDetectChanges, and the three
 * decimal setters first check that the value fits precision 19, scale 6. Navigation getters ask
 * the lazy loader and load invoker, when present, before returning the field. Explicit interface
 * views expose the same data as non-null decimals or IMutableAmount wrappers: a live wrapper that
 * reads and writes Amount, and a cached rounded wrapper built from UnitAmount × UnitCount.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Only _amount, _roundedAmount and the navigation fields are skipped; the amount wrappers are rebuilt in OnDeserialized.
	/// </summary>
	[Serializable]
	public class BuildItemEventLine : BusinessEventLine, ISAPIBuildItemEventLine, IBuildItemEventLine, IFinancialInventoryEventLine, IInventoryAmountEventLine, IInventoryBasedEventLine, IAmountsLine, ILine<BuildItemEvent>, ICloneable<BuildItemEventLine>, IOrderedLine
	{
		/// <summary>
		/// Same value the default constructor assigns to _Type.
		/// </summary>
		[NonSerialized]
		public static int BuildItemEventLine_TypeId = 25;

		private decimal? _UnitCount;
		private decimal? _UnitAmount;
		private decimal? _UnitAmountForeign;
		private int? _ParentBusinessEventId;
		private int? _ItemId;
		private int? _LocationId;
		private BuildItemEvent _BuildItemEvent;
		[NonSerialized]
		private Location _Location;
		[NonSerialized]
		private Item _Item;

		[NonSerialized]
		private IMutableAmount _amount;

		[NonSerialized]
		private IMutableAmount _roundedAmount;

		private BuildItemEvent _parent;

		/// <summary>
		/// Assigns through the public setters, so the change notifications and precision checks
		/// run; going from null to 0 counts as a change.
		/// </summary>
		private void OnCreated()
		{
			UnitCount = 0;
			UnitAmount = 0;
			Amount = 0;
		}

		/// <summary>
		/// The fields are reset and _Type is set before OnCreated, so OnCreated's setters run on a
		/// line that already carries its type.
		/// </summary>
		public BuildItemEventLine() :
			base()
		{

			_BuildItemEvent = default(BuildItemEvent);

			_Location = default(Location);
			_Item = default(Item);

			_Type = 25;

			OnCreated();
		}
		/// <summary>
		/// Chains to the default constructor, so OnCreated's setters run while _LazyLoader and
		/// _LoadInvoker are still unset.
		/// </summary>
		public BuildItemEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitCount")]
		public System.Nullable<decimal> UnitCount
		{
			get { return _UnitCount; }
			set
			{
				// Assigning the current value does nothing, so no notification or change detection
				// happens.
				if (_UnitCount != value)
				{
					if (value != null)
					{
						// Precision 19 with scale 6 leaves 13 digits before the decimal point, so
						// 12345678901234 (14 digits) raises OverflowError; the value stored is the
						// original, not the converted one.
						try
						{
							// fast check to throw an exception if it doesn't fit - no need to store result
							SqlDecimal.ConvertToPrecScale((SqlDecimal)value.Value, 19, 6);
						}
						catch (Exception ex)
						{
							// All SqlDecimal errors are ultimitely returned as this error
							throw new HuxleyDataException(ExceptionCodes.OverflowError, ex);
						}
					}
					SendPropertyChanging();
					_UnitCount = value;
					SendPropertyChanged("UnitCount");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitAmount")]
		public System.Nullable<decimal> UnitAmount
		{
			get { return _UnitAmount; }
			set
			{
				if (_UnitAmount != value)
				{
					if (value != null)
					{
						try
						{
							// fast check to throw an exception if it doesn't fit - no need to store result
							SqlDecimal.ConvertToPrecScale((SqlDecimal)value.Value, 19, 6);
						}
						catch (Exception ex)
						{
							// All SqlDecimal errors are ultimitely returned as this error
							throw new HuxleyDataException(ExceptionCodes.OverflowError, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmount = value;
					SendPropertyChanged("UnitAmount");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitAmountForeign")]
		public System.Nullable<decimal> UnitAmountForeign
		{
			get { return _UnitAmountForeign; }
			set
			{
				if (_UnitAmountForeign != value)
				{
					if (value != null)
					{
						try
						{
							// fast check to throw an exception if it doesn't fit - no need to store result
							SqlDecimal.ConvertToPrecScale((SqlDecimal)value.Value, 19, 6);
						}
						catch (Exception ex)
						{
							// All SqlDecimal errors are ultimitely returned as this error
							throw new HuxleyDataException(ExceptionCodes.OverflowError, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmountForeign = value;
					SendPropertyChanged("UnitAmountForeign");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("ParentBusinessEventId")]
		public System.Nullable<int> ParentBusinessEventId
		{
			get { return _ParentBusinessEventId; }
			set
			{
				if (_ParentBusinessEventId != value)
				{
					SendPropertyChanging();
					_ParentBusinessEventId = value;
					SendPropertyChanged("ParentBusinessEventId");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("ItemId")]
		public System.Nullable<int> ItemId
		{
			get { return _ItemId; }
			set
			{
				if ((_ItemId != value))
				{
					SendPropertyChanging();
					_ItemId = value;
					SendPropertyChanged("ItemId");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("LocationId")]
		public int? LocationId
		{
			get { return _LocationId; }
			set
			{
				if ((_LocationId != value))
				{
					SendPropertyChanging();
					_LocationId = value;
					SendPropertyChanged("LocationId");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#region Parent Properties
		[Mapped]
		public VALNEVIK.Huxley.BusinessLayer.Entities.BuildItemEvent BuildItemEvent
		{
			// Each read asks the lazy loader to load the reference again before returning the
			// field.
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "BuildItemEvent");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_BuildItemEvent);
				}
				return _BuildItemEvent;
			}
			set
			{
				// The old parent is detached before the new one is attached, so the line is in at
				// most one parent's BuildEventLine collection through this setter.
				BuildItemEvent _oldBuildItemEvent = _BuildItemEvent;
				if ((_oldBuildItemEvent != value))
				{
					SendPropertyChanging();
					if (_oldBuildItemEvent != null)
					{
						// The field is cleared before Remove runs, so during that call this line
						// no longer points at the old parent.
						_BuildItemEvent = default(BuildItemEvent);
						_oldBuildItemEvent.BuildEventLine.Remove(this);
					}
					_BuildItemEvent = value;
					if ((value != null))
					{
						value.BuildEventLine.Add(this);
						// The id is written to the field directly, so no separate
						// ParentBusinessEventId notification is raised.
						_ParentBusinessEventId = (Int32)((IEntityServices)value).RealId;
					}
					else
					{
						_ParentBusinessEventId = default(Nullable<int>);
					}
					SendPropertyChanged("BuildItemEvent");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Child Properties
		[Mapped]
		private VALNEVIK.Huxley.BusinessLayer.Entities.Location Location
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "Location");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_Location);
				}
				return _Location;
			}
			set
			{
				if ((_Location != value))
				{
					SendPropertyChanging();
					_Location = value;
					// The id is written after this notification, so a handler of it still sees the
					// old LocationId; no LocationId notification is raised.
					SendPropertyChanged("Location");
					if ((value != null))
					{
						_LocationId = (Int32)((IEntityServices)value).RealId;
					}
					else
					{
						_LocationId = default(Nullable<int>);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private VALNEVIK.Huxley.BusinessLayer.Entities.Item Item
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "Item");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_Item);
				}
				return _Item;
			}
			set
			{
				if ((_Item != value))
				{
					SendPropertyChanging();
					_Item = value;
					// As with Location, ItemId is updated after the notification and without its
					// own notification.
					SendPropertyChanged("Item");
					if ((value != null))
					{
						_ItemId = (Int32)((IEntityServices)value).RealId;
					}
					else
					{
						_ItemId = default(Nullable<int>);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		/// <summary>
		/// Runs the default constructor first, so OnCreated's zeros are set and then overwritten by
		/// CopyEntity.
		/// </summary>
		protected BuildItemEventLine(BuildItemEventLine source) : this()
		{
			Copy(source);
		}
		BuildItemEventLine ICloneable<BuildItemEventLine>.Clone()
		{
			return new BuildItemEventLine(this);
		}

		#region Implementation of IAmountsLine

		/// <summary>
		/// Both unit fields must be set; with UnitCount 0 it returns the live wrapper over the
		/// stored Amount, otherwise the rounded wrapper, e.g. UnitAmount 2.50 and UnitCount 4 give
		/// 10.00.
		/// </summary>
		IMutableAmount IAmountsLine.Amount
		{
			get
			{
				if (!(UnitAmount.HasValue))
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidData, "UnitAmount should not be null");
				}
				if (!(UnitCount.HasValue))
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidData, "UnitCount should not be null");
				}
				if (UnitCount == 0) // If there's no amount, then we have no reason to round anything, and thus no reason to update it.
				{
					if (!(Amount.HasValue))
					{
						throw new HuxleyDataException(ExceptionCodes.InvalidData, "Amount should not be null");
					}
					if (_amount == null)
					{
						InitializeAmount();
					}
					return _amount;
				}
				if (_roundedAmount == null)
				{
					// The rounded amount is captured once when the wrapper is built, so later
					// changes to UnitAmount or UnitCount are not reflected until _roundedAmount is
					// rebuilt. Example: 1.005 × 3 = 3.015, which Math.Round's default banker's
					// rounding gives as 3.02.
					InitializeRoundedAmount();
				}
				return _roundedAmount;
			}
		}
		#endregion

		#region Implementation of IInventoryBasedEventLine

		/// <summary>
		/// Throws HuxleyDataException on null instead of returning a default; the setter goes
		/// through the checked UnitCount setter.
		/// </summary>
		decimal IInventoryBasedEventLine.UnitCount
		{
			get
			{
				if (UnitCount != null)
				{
					return UnitCount.Value;
				}
				throw new HuxleyDataException(ExceptionCodes.InvalidData, "IInventoryBasedEventLine UnitCount should not be null");
			}
			set { UnitCount = value; }
		}

		/// <summary>
		/// Works through the IBuildItemEventLine view, whose UnitCount getter throws
		/// InvalidOperationException when null and whose Amount is the live wrapper whose setter
		/// delegate assigns Amount; UnitCount 3 and Amount 15 become -3 and -15, and UnitAmount is
		/// left as is.
		/// </summary>
		public void Reverse()
		{
			IBuildItemEventLine line = this;
			line.UnitCount = line.UnitCount*-1;
			line.Amount.Value = line.Amount.Value*-1;
		}
		#endregion

		#region Implementation of IInventoryAmountEventLine

		decimal IInventoryAmountEventLine.UnitAmount
		{
			get
			{
				if (UnitAmount != null)
				{
					return UnitAmount.Value;
				}
				throw new HuxleyDataException(ExceptionCodes.InvalidData, "IInventoryAmountEventLine UnitAmount should not be null");
			}
			set { UnitAmount = value; }
		}

		/// <summary>
		/// The foreign amounts are not available through this view, though UnitAmountForeign has a
		/// public property.
		/// </summary>
		decimal? IInventoryAmountEventLine.UnitAmountForeign
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		decimal IInventoryAmountEventLine.TotalAmount
		{
			get
			{
				if (Amount != null)
				{
					return Amount.Value;
				}
				throw new HuxleyDataException(ExceptionCodes.InvalidData, "IInventoryAmountEventLine Amount should not be null");
			}
			set { Amount = value; }
		}

		decimal? IInventoryAmountEventLine.TotalAmountForeign
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}
		#endregion

		#region Implementation of ICloneable generic
		ILine ICloneable<ILine>.Clone()
		{
			return (ILine)Clone();
		}
		#endregion

		/// <summary>
		/// The cast throws InvalidCastException for any collection that is not a BuildItemEvent;
		/// null passes through.
		/// </summary>
		ILineCollection ILine.Parent
		{
			get { return Parent; }
			set { Parent = (BuildItemEvent)value; }
		}

		/// <summary>
		/// Held in _parent, separate from the BuildItemEvent navigation; setting it neither
		/// notifies nor touches BuildEventLine or ParentBusinessEventId.
		/// </summary>
		public BuildItemEvent Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		#region Implementation of IBuildItemEventLine

		int? IBuildItemEventLine.ItemId
		{
			get { return ItemId; }
			set { ItemId = value; }
		}

		int? IBuildItemEventLine.LocationId
		{
			get { return LocationId; }
			set { LocationId = value; }
		}

		/// <summary>
		/// Unlike the IInventoryBasedEventLine view, a null value here throws
		/// InvalidOperationException from Nullable.Value.
		/// </summary>
		decimal IBuildItemEventLine.UnitCount
		{
			get
			{
				return UnitCount.Value;
			}
			set { UnitCount = value; }
		}

		void IBuildItemEventLine.Reverse()
		{
			Reverse();
		}

		decimal IBuildItemEventLine.UnitAmount
		{
			get
			{
				return UnitAmount.Value;
			}
			set { UnitAmount = value; }
		}

		decimal IBuildItemEventLine.TotalAmount
		{
			get { return ((IInventoryAmountEventLine) this).TotalAmount; }
			set { ((IInventoryAmountEventLine) this).TotalAmount = value; }
		}

		/// <summary>
		/// Returns the live wrapper whatever UnitCount is, so writes through it reach the stored
		/// Amount.
		/// </summary>
		IMutableAmount IBuildItemEventLine.Amount
		{
			get
			{
				if (_amount == null)
				{
					InitializeAmount();
				}
				return _amount;
			}
		}
		#endregion

		public ISAPIBuildItemEventLine Clone()
		{
			return new BuildItemEventLine(this);
		}

		void InitializeAmount()
		{
			// The getter reads Amount each time, so it follows later changes to Amount, and it
			// throws InvalidOperationException whenever Amount is null at read time.
			_amount = new MutableAmount(() => Amount.Value, _v => Amount = _v);
		}

		void InitializeRoundedAmount()
		{
			// Requires UnitAmount and UnitCount to have values; the product is rounded to 2 places
			// once, here.
			decimal roundedAmount = Math.Round(UnitAmount.Value * UnitCount.Value, 2);

			if (UnitAmountForeign.HasValue)
			{
				decimal roundedAmountForeign = Math.Round(UnitAmountForeign.Value * UnitCount.Value, 2);
			}

			// An assignment changes only the captured local, so later reads of this wrapper return
			// it while Amount stays as is.
			_roundedAmount = new MutableAmount(() => roundedAmount, _v => { roundedAmount = _v; } /* can't actually set value */ );
		}

		[System.Runtime.Serialization.OnDeserialized]
		void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
		{
			// The live wrapper and the rounded wrapper are kept in separate fields, so the
			// IBuildItemEventLine view of Amount keeps writing the stored Amount. The rounded
			// wrapper is built only when UnitAmount and UnitCount both have values.
			InitializeAmount();
			// Without this guard InitializeRoundedAmount would throw on a line whose unit fields
			// are null.
			if (UnitAmount.HasValue && UnitCount.HasValue)
			{
				InitializeRoundedAmount();
			}
		}

		#region Copy

		public void Copy(BuildItemEventLine source)
		{
			CopyEntity(source);
		}

		#endregion

		#region UpdateParentMethod

		/// <summary>
		/// Sets the parent event of this line
		/// </summary>
		/// <param name="evt">The new parent</param>
		public void UpdateParent(BuildItemEvent evt)
		{
			// Writes only the field: no notification, no change to BuildEventLine collections and
			// no update of ParentBusinessEventId, unlike the BuildItemEvent setter.
			_BuildItemEvent = evt;
		}

		#endregion

		static public BuildItemEventLine CreateFromDynamic(dynamic lineDynamic, TaxTransaction taxTransaction)
		{
			var buildItemEventLine = new BuildItemEventLine();
			// The base type fills the common line fields before the fields specific to this class
			// are set.
			BusinessEventLine.CreateFromDynamic(buildItemEventLine, lineDynamic, taxTransaction);

			// The members are resolved at run time and assigned to the fields directly, so the
			// precision checks and notifications are skipped and OnCreated's zeros are
			// overwritten.
			buildItemEventLine._ItemId = lineDynamic.ItemId;
			buildItemEventLine._LocationId = lineDynamic.LocationId;

			buildItemEventLine._UnitAmount = lineDynamic.UnitAmount;
			buildItemEventLine._UnitAmountForeign = lineDynamic.UnitAmountForeign;
			buildItemEventLine._UnitCount = lineDynamic.UnitCount;

			buildItemEventLine._ParentBusinessEventId = lineDynamic.ParentBusinessEventId;

			return buildItemEventLine;
		}
	}
}
