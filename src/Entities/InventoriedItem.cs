/*
 * Entity mapped to the "InventoriedItem" table that holds an item's stock quantity, stock value,
 * last price, reorder settings and default sell and receive locations, plus its auto-build
 * children. Each mapped setter returns early when the value is unchanged; otherwise it raises
 * PropertyChanging, assigns the field, raises PropertyChanged and then asks the injected change
 * detector to run. Navigation getters first let the lazy loader and the load invoker act, then
 * return the backing field. The services arrive through the constructor or SetServices and are
 * dropped by ClearServices. Copies are made through Clone and Copy, and CreateFromDynamic fills
 * fields straight from a dynamic record.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Linq;
	using System.Data.SqlTypes;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.Utilities.Context;
	
	[Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("InventoriedItem")]
    public class InventoriedItem: BusinessObject, IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIInventoriedItem
	{
		/// <summary>
		/// Shared by every SendPropertyChanging call, so PropertyChanging listeners always receive
		/// String.Empty as the property name, never the member that is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private void OnCreated()
		{
			// Hooks this instance's own PropertyChanged event to OnPropertyChangedEvent, so every
			// SendPropertyChanged call also reaches that handler.
			PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}

		public InventoriedItem()
		{
			_Item = null;
			_Location = null;
			_DefaultReceiveLocation = null;
			// Both child sets are given the attach and detach callbacks below, which set or clear
			// each child's InventoriedItem back-reference.
			_ItemAutoBuild = new NotifyingHashSet<ItemAutoBuild>(this, attach_ItemAutoBuild, detach_ItemAutoBuild);
			_ItemAutoBuildLine = new NotifyingHashSet<ItemAutoBuildLine>(this, attach_ItemAutoBuildLine, detach_ItemAutoBuildLine);
			OnCreated();
		}

		/// <summary>
		/// Runs the parameterless constructor first, so the child sets and the PropertyChanged
		/// hookup exist before the services are stored.
		/// </summary>
		public InventoriedItem(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
	    
	    private int _RecordID;
	    [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				// Order matters here and in the other setters: PropertyChanging fires before the
				// assignment and PropertyChanged after it. ForceDetectChanges does nothing until
				// SetServices has supplied a detector.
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
	    [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Timestamp]
        [System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Byte arrays are compared by reference, so assigning a new array with the same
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

	    private int _ItemId;
	    [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("ItemId")]
		public int ItemId
		{
			get
			{
				return _ItemId;
			}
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

	    private double? _MinimumLevelForReinventoryAlert;
	    [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("MinimumLevelForReinventoryAlert")]
		public double? MinimumLevelForReinventoryAlert
		{
			get
			{
				return _MinimumLevelForReinventoryAlert;
			}
			set
			{
				if (_MinimumLevelForReinventoryAlert != value)
				{
		            SendPropertyChanging();
					_MinimumLevelForReinventoryAlert = value;
		            SendPropertyChanged("MinimumLevelForReinventoryAlert");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    private double? _DefaultReorderQuantity;
	    [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("DefaultReorderQuantity")]
		public double? DefaultReorderQuantity
		{
			get
			{
				return _DefaultReorderQuantity;
			}
			set
			{
				if (_DefaultReorderQuantity != value)
				{
		            SendPropertyChanging();
					_DefaultReorderQuantity = value;
		            SendPropertyChanged("DefaultReorderQuantity");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    private int? _DefaultSellLocationId;
	    [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("DefaultSellLocationId")]
		public int? DefaultSellLocationId
		{
			get
			{
				return _DefaultSellLocationId;
			}
			set
			{
				if (_DefaultSellLocationId != value)
				{
		            SendPropertyChanging();
					_DefaultSellLocationId = value;
					SendPropertyChanged("DefaultSellLocationId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    private int? _DefaultReceiveLocationId;
	    [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("DefaultReceiveLocationId")]
		public int? DefaultReceiveLocationId
		{
			get
			{
				return _DefaultReceiveLocationId;
			}
			set
			{
				if (_DefaultReceiveLocationId != value)
				{
		            SendPropertyChanging();
					_DefaultReceiveLocationId = value;
		            SendPropertyChanged("DefaultReceiveLocationId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    private decimal _CurrentValueOnHandForPurchases;
	    [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("CurrentValueOnHandForPurchases")]
		public decimal CurrentValueOnHandForPurchases
		{
			get
			{
				return _CurrentValueOnHandForPurchases;
			}
			set
			{
				if (_CurrentValueOnHandForPurchases != value)
				{
                    try
                    {
                        // Used only as a range check, and its result is discarded. Precision 19
                        // with scale 6 leaves 13 digits before the point, so a value such as
                        // 10,000,000,000,000 (14 digits) fails here. The field then keeps the
                        // caller's value, not a rounded one.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        // The check runs before SendPropertyChanging, so a rejected value leaves
                        // the field unchanged and no events are raised.
                        throw new HuxleyDataException(ExceptionCodes.InvalidNumericPrecisionForField, e);
                    }

		            SendPropertyChanging();
					_CurrentValueOnHandForPurchases = value;
		            SendPropertyChanged("CurrentValueOnHandForPurchases");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    private double _QuantityOnHandForPurchases;
	    [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("QuantityOnHandForPurchases")]
		public double QuantityOnHandForPurchases
		{
			get
			{
				return _QuantityOnHandForPurchases;
			}
			set
			{
				if (_QuantityOnHandForPurchases != value)
				{
		            SendPropertyChanging();
					_QuantityOnHandForPurchases = value;
		            SendPropertyChanged("QuantityOnHandForPurchases");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	    private decimal _LastPrice;
	    [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("LastPrice")]
		public decimal LastPrice
		{
			get
			{
				return _LastPrice;
			}
			set
			{
				if (_LastPrice != value)
				{
                    try
                    {
                        // Same precision-19, scale-6 range check as
                        // CurrentValueOnHandForPurchases, applied before any event fires.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidNumericPrecisionForField, e);
                    }

		            SendPropertyChanging();
					_LastPrice = value;
		            SendPropertyChanged("LastPrice");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private Item _Item;
		[MappedAttribute]
		public Item Item
		{
			get
			{
				// Every read asks the lazy loader to load the "Item" navigation. The load invoker
				// is then given whatever the field holds. Either service may be null, and then the
				// field is returned as it is.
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
				// Keeps both sides of the link in step: this object leaves the old item's
				// InventoriedItem collection and joins the new one's.
				Item entity = _Item;
				if (entity != value)
				{
					SendPropertyChanging();
					if (entity != null)
					{
						// Clearing the field before Remove means that if Remove leads back into
						// this setter with null, the guard finds no change and stops.
						_Item = null;                        
						entity.InventoriedItem.Remove(this);                        
					}
					_Item = value;
					if (value != null)                    
					{                    
						value.InventoriedItem.Add(this);                        
						// The foreign key is written to the field directly, so only "Item" is
						// reported. ItemId raises no change event of its own.
						_ItemId = ((IEntityServices)value).RealId;
					}
				    else
				    {				        
					    // ItemId is not nullable, so a cleared link is stored as 0.
					    _ItemId = 0;
				    }
					SendPropertyChanged("Item");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[NonSerialized]
		private Location  _Location;
		[MappedAttribute]
		private Location  Location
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
				Location entity = _Location;
				if (entity != value)
				{
					SendPropertyChanging();
					_Location = value;
					// PropertyChanged is raised before the id field is updated, so handlers of
					// this event still see the previous DefaultSellLocationId.
					SendPropertyChanged("Location");
					if (value != null)                    
					{
						_DefaultSellLocationId = ((IEntityServices)value).RealId;
					}
					else
					{
						_DefaultSellLocationId = null;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[NonSerialized]
		private Location  _DefaultReceiveLocation;
		[MappedAttribute]
		private Location  DefaultReceiveLocation
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "DefaultReceiveLocation");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_DefaultReceiveLocation);
				}
				return _DefaultReceiveLocation;
			}
			set
			{
				Location entity = _DefaultReceiveLocation;
				if (entity != value)
				{
					SendPropertyChanging();
					_DefaultReceiveLocation = value;
					SendPropertyChanged("DefaultReceiveLocation");
					if (value != null)                    
					{
						_DefaultReceiveLocationId = ((IEntityServices)value).RealId;
					}
					else
					{
						_DefaultReceiveLocationId = null;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		

		private ICollection<ItemAutoBuild> _ItemAutoBuild;
		[MappedAttribute]
		public ICollection<ItemAutoBuild> ItemAutoBuild
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "ItemAutoBuild");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_ItemAutoBuild);
				}
				return _ItemAutoBuild;
			}
			set
			{
				// Replacing the collection skips the equality check and raises no property events.
				// Only a NotifyingHashSet gets this entity injected; any other ICollection is
				// stored without that hookup.
				_ItemAutoBuild = value;
				if (value is NotifyingHashSet<ItemAutoBuild>)
				{
					((NotifyingHashSet<ItemAutoBuild>)value).InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		private ICollection<ItemAutoBuildLine> _ItemAutoBuildLine;
		[MappedAttribute]
		public ICollection<ItemAutoBuildLine> ItemAutoBuildLine
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "ItemAutoBuildLine");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_ItemAutoBuildLine);
				}
				return _ItemAutoBuildLine;
			}
			set
			{
				_ItemAutoBuildLine = value;
				if (value is NotifyingHashSet<ItemAutoBuildLine>)
				{
					((NotifyingHashSet<ItemAutoBuildLine>)value).InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// These service fields are not serialized, so after deserialization they stay null until
		/// SetServices runs.
		/// </summary>
		[NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
		/// <summary>
		/// Returns the key field directly. The navigation setters read this value from related
		/// entities to fill their foreign-key fields.
		/// </summary>
		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}

		#region INotifyPropertyChanging members
        [field: NonSerialized] public event PropertyChangingEventHandler PropertyChanging;
		
		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		#endregion
		#region INotifyPropertyChanged members

        [field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;

	    protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		/// <summary>
		/// Callbacks for the ItemAutoBuild set: each raises PropertyChanging on this entity, then
		/// points the child at this object or clears the child's link.
		/// </summary>
		private void attach_ItemAutoBuild(ItemAutoBuild entity)
		{
			SendPropertyChanging();
			entity.InventoriedItem = this;
		}
		private void detach_ItemAutoBuild(ItemAutoBuild entity)
		{
			SendPropertyChanging();
			entity.InventoriedItem = null;
		}
		private void attach_ItemAutoBuildLine(ItemAutoBuildLine entity)
		{
			SendPropertyChanging();
			entity.InventoriedItem = this;
		}
		private void detach_ItemAutoBuildLine(ItemAutoBuildLine entity)
		{
			SendPropertyChanging();
			entity.InventoriedItem = null;
		}
		void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each factory is called only when its service is missing, so services passed to the
			// constructor are kept. To replace them, call ClearServices first.
			if (_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			if (_LoadInvoker == null)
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

        void IEntityServices.ForceDetectChanges()
        {
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
        }

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, so no events or change detection run. RealId and Id then
			// report 0.
			_RecordID = 0;
		}

		protected InventoriedItem(InventoriedItem source) : this()
		{
			// The this() call creates the empty child sets that Copy then fills.
			Copy(source);
		}

		IItemAutoBuild IInventoriedItem.ItemAutoBuild  
		{
			get
			{
				// Reading TrackingItemAutoBuild builds the tracking collection from ItemAutoBuild
				// on first use, which can start a lazy load. This getter returns the first tracked
				// entry, or null if there are none.
				return (TrackingItemAutoBuild.Count > 0) ? _trackedItemAutoBuild.FirstOrDefault() : (IItemAutoBuild)null;
			}
			set
			{
				// Reading the property here also makes sure _trackedItemAutoBuild exists before
				// the direct field use below.
				if (TrackingItemAutoBuild.Count > 0) //If there are entities already set, clear them out
				{
					do
					{
						_trackedItemAutoBuild.RemoveAt(0);
					} while (_trackedItemAutoBuild.Count > 0); //Keep going until they're all out, just in case there were more than expected.
				}

				// After the clear-out, a non-null value leaves exactly one tracked entry, and null
				// leaves the collection empty.
				if (value != null) //If they'er actually setting this...
				{
					_trackedItemAutoBuild.Add(value);  
				}
			}
		}

		public EntityTrackingCollection<IItemAutoBuild, ISAPIItemAutoBuild, ItemAutoBuild> TrackingItemAutoBuild 
		{ 
			get
			{
				// Created only on first read, from the current ItemAutoBuild contents.
				if (_trackedItemAutoBuild == null)
				{
					_trackedItemAutoBuild = new EntityTrackingCollection<IItemAutoBuild, ISAPIItemAutoBuild, ItemAutoBuild>(this.ItemAutoBuild.Cast<IItemAutoBuild>());
				}
				return (_trackedItemAutoBuild);
			}
			set
			{
				if (value == null)
				{
					// Null is replaced by an empty collection rather than stored. The getter
					// therefore never rebuilds from ItemAutoBuild after this.
					_trackedItemAutoBuild = new EntityTrackingCollection<IItemAutoBuild, ISAPIItemAutoBuild, ItemAutoBuild>();  
				}
				else
				{
					_trackedItemAutoBuild = value;
				}
			}
		}
		protected EntityTrackingCollection<IItemAutoBuild, ISAPIItemAutoBuild, ItemAutoBuild> _trackedItemAutoBuild;

		public override int Id
		{
			// The base-class Id is this entity's RecordID.
			get { return RecordID; }
		}

		protected void Copy(InventoriedItem invItem)
		{
			base.CopyEntity(invItem);
			// The tracking collection and the children are cloned through the same context, which
			// is disposed when the block ends.
			using (var context = invItem.TrackingItemAutoBuild.NewCloneContext())
			{
				this._trackedItemAutoBuild = invItem.TrackingItemAutoBuild.Clone(context);
				foreach (var item in invItem.ItemAutoBuild)
				{
					// Each source child is passed through the clone context, and the result is
					// added to this copy's own ItemAutoBuild set.
					this.ItemAutoBuild.Add((ItemAutoBuild)context.Resolve(item)); //Need to re-assemble the child collection as well.
				}
			}
		}

		public ISAPIInventoriedItem Clone()
		{
			// Goes through the protected copy constructor, so the result has fresh child sets
			// filled by Copy.
			return new InventoriedItem(this);
		}

		/// <summary>
		/// Alias that reads and writes QuantityOnHandForPurchases. Writes go through that setter,
		/// so events carry its name.
		/// </summary>
		[MapPropertyFrom("QuantityOnHandForPurchases")]
		public double QuantityOnHandForPurchasesAndAdjustments
		{
			get { return QuantityOnHandForPurchases; }
			set { QuantityOnHandForPurchases = value; }
		}
		/// <summary>
		/// Alias for CurrentValueOnHandForPurchases. Writes still pass its precision-19, scale-6
		/// check.
		/// </summary>
		[MapPropertyFrom("CurrentValueOnHandForPurchases")]
		public decimal CurrentValueOnHandForPurchasesAndAdjustments
		{
			get { return CurrentValueOnHandForPurchases; }
			set { CurrentValueOnHandForPurchases = value; }
		}

		/// <summary>
		/// The read-only interface member routes through the ISAPI implementation, which reads the
		/// public LastPrice.
		/// </summary>
		decimal IInventoriedItem.LastPrice { get { return ((ISAPIInventoriedItem)this).LastPrice; } }

		decimal ISAPIInventoriedItem.LastPrice
		{
			get
			{
				return LastPrice;
			}
			set
			{
				LastPrice = value;
			}
		}

		public static InventoriedItem CreateFromDynamic(dynamic dynamicItem, Item itemObj, dynamic itemAutoBuildDynamic)
		{
			// A null record gives null rather than an empty entity.
			if (dynamicItem == null)
				return null;
			// The initializer writes backing fields directly, bypassing the setters, so no events,
			// change detection or precision checks run. Each dynamic member is bound at run time.
			var inventoriedItem = new InventoriedItem { _ChangeCtr = dynamicItem.ChangeCtr, _CurrentValueOnHandForPurchases = dynamicItem.CurrentValueOnHandForPurchases, _DefaultReceiveLocationId = dynamicItem.DefaultReceiveLocationId, _DefaultReorderQuantity = dynamicItem.DefaultReorderQuantity, _DefaultSellLocationId = dynamicItem.DefaultSellLocationId, _ItemId = dynamicItem.ItemId, _LastPrice = dynamicItem.LastPrice, _MinimumLevelForReinventoryAlert = dynamicItem.MinimumLevelForReinventoryAlert, _QuantityOnHandForPurchases = dynamicItem.QuantityOnHandForPurchases, _RecordID = dynamicItem.RecordID };
			// Replaces the set built by the constructor with one created without attach or detach
			// callbacks.
			inventoriedItem._ItemAutoBuild = new NotifyingHashSet<ItemAutoBuild>();
			if (itemAutoBuildDynamic != null)
			{
				// The child receives the new entity directly. A null result is skipped, so the set
				// ends with at most one child.
				var connectedObj = Entities.ItemAutoBuild.CreateFromDynamic(itemAutoBuildDynamic, inventoriedItem);
				if (connectedObj != null)
					inventoriedItem._ItemAutoBuild.Add(connectedObj);
			}

			return inventoriedItem;
		}

		public void InjectParent(Item item)
		{
			// Sets only the field: ItemId is unchanged, no events fire, and the Item's own
			// collection is not updated.
			_Item = item;
		}
	}
}
