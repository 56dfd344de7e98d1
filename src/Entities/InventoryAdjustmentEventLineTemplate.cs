/*
 * Holds the line values of an inventory adjustment template: unit count, unit amount, foreign unit
 * amount, and nullable links to an item and a location. Each mapped setter runs the same steps. It
 * skips unchanged values and range-checks decimals. It then raises the changing notification,
 * stores the value, raises the changed notification with the property name, and asks the entity
 * services to force change detection. The private Location and Item properties load lazily through
 * the loader and invoker given to the second constructor, and assigning either one also rewrites
 * the matching id field.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Utilities;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class InventoryAdjustmentEventLineTemplate : BusinessEventLineTemplate
	{
		[NonSerialized]
		public static int InventoryAdjustmentEventLineTemplate_TypeId = 24;
		private Nullable<System.Decimal> _UnitCount;
		private Nullable<System.Decimal> _UnitAmount;
		private Nullable<System.Decimal> _UnitAmountForeign;
		private Nullable<Int32> _ItemId;
		private Nullable<Int32> _LocationId;

		[NonSerialized]
		private Location _Location;
		[NonSerialized]
		private Item _Item;

		public InventoryAdjustmentEventLineTemplate()
		{
			this._Location = null;
			this._Item = null;
			// Stamps this template subtype's type id; the constructor that takes loaders chains to
			// this(), so every instance gets it.
			this._Type = InventoryAdjustmentEventLineTemplate_TypeId;
		}

		public InventoryAdjustmentEventLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		[Mapped]
		[Column("UnitCount")]
		public Nullable<System.Decimal> UnitCount
		{
			get
			{
				return this._UnitCount;
			}
			set
			{
				// Assigning an equal value, null to null included, raises no notifications and
				// triggers no change detection.
				if ((this._UnitCount != value))
				{
					if ((null != value))
					{
						try
						{
							// Checks that the value fits SQL decimal(19,6), which leaves 13 digits
							// before the point, so 12345678901234 fails. The converted result is
							// discarded, so the field stores the value exactly as given.
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception e)
						{
							// Any failure of the check is rethrown as a too-large-field error
							// wrapping the original exception. The assignment below is never
							// reached, so the field keeps its old value.
							throw new HuxleyDataException(ExceptionCodes.TooLargeFieldValue, e);
						}
					}
					this.SendPropertyChanging();
					this._UnitCount = value;
					this.SendPropertyChanged("UnitCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("UnitAmount")]
		public Nullable<System.Decimal> UnitAmount
		{
			get
			{
				return this._UnitAmount;
			}
			set
			{
				if ((this._UnitAmount != value))
				{
					if ((null != value))
					{
						try
						{
							// Same decimal(19,6) range check as UnitCount.
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.TooLargeFieldValue, e);
						}
					}
					this.SendPropertyChanging();
					this._UnitAmount = value;
					this.SendPropertyChanged("UnitAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("UnitAmountForeign")]
		public Nullable<System.Decimal> UnitAmountForeign
		{
			get
			{
				return this._UnitAmountForeign;
			}
			set
			{
				if ((this._UnitAmountForeign != value))
				{
					if ((null != value))
					{
						try
						{
							// Same decimal(19,6) range check as UnitCount.
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.TooLargeFieldValue, e);
						}
					}
					this.SendPropertyChanging();
					this._UnitAmountForeign = value;
					this.SendPropertyChanged("UnitAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ItemId")]
		public Nullable<Int32> ItemId
		{
			get
			{
				return this._ItemId;
			}
			set
			{
				if ((this._ItemId != value))
				{
					this.SendPropertyChanging();
					this._ItemId = value;
					this.SendPropertyChanged("ItemId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("LocationId")]
		public Nullable<Int32> LocationId
		{
			get
			{
				return this._LocationId;
			}
			set
			{
				if ((this._LocationId != value))
				{
					this.SendPropertyChanging();
					this._LocationId = value;
					this.SendPropertyChanged("LocationId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private Location Location
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "Location");
				}
				// Lazy loading first fills _Location by name, and then the load invoker receives
				// whatever the field now holds, which may be null.
				_LoadInvoker?.Invoke(_Location);

				return this._Location;
			}
			set
			{
				if ((this._Location != value))
				{
					this.SendPropertyChanging();
					this._Location = (Location)value;
					this.SendPropertyChanged("Location");
					if ((value != null))
					{
						// The key is written straight to the field, so no "LocationId"
						// notification is raised; only "Location" is announced.
						this._LocationId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the navigation also clears the key, so the two stay in step.
						this._LocationId = default(Nullable<Int32>);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private Item Item
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "Item");
				}
				_LoadInvoker?.Invoke(_Item);

				return this._Item;
			}
			set
			{
				if ((this._Item != value))
				{
					this.SendPropertyChanging();
					this._Item = (Item)value;
					this.SendPropertyChanged("Item");
					if ((value != null))
					{
						// The key is written straight to the field, so no "ItemId" notification is
						// raised; only "Item" is announced.
						this._ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the navigation also clears the key, so the two stay in step.
						this._ItemId = default(Nullable<Int32>);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	}
}
