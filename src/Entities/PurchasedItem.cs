namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using Microsoft.CSharp.RuntimeBinder;
	using System;
	using System.Linq;
	using System.Data.Common;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.ComponentModel;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.Utilities.General;
	using VALNEVIK.Huxley.Services.API.Entities;
	
	/// <summary>EF poco class for the entity 'PurchasedItem'.</summary>
	[Serializable]
	/// <summary>
	/// Represents the purchasedItem for the item
	/// </summary>
	[Table("PurchasedItem")]
	public class PurchasedItem : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIPurchasedItem {

		
		/// <summary>EF poco class property of the entity field 'RecordID'.</summary>
		private int _RecordID;
		/// <summary>
		/// The empty name is the standard way to say that any property may be changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>EF poco class property of the entity field 'ChangeCtr'.</summary>
		private byte[] _ChangeCtr;

		/// <summary>EF poco class property of the entity field 'ItemId'.</summary>
		private int _ItemId;

		/// <summary>EF poco class property of the entity field 'BuyTaxCodeId'.</summary>
		private int? _BuyTaxCodeId;

		/// <summary>EF poco class property of the entity field 'SupplierId'.</summary>
		private int? _SupplierId;

		/// <summary>EF poco class property of the entity field 'SupplierItemNumber'.</summary>
		private string _SupplierItemNumber;

		/// <summary>EF poco class property of the entity field 'BuyingUnitOfMeasure'.</summary>
		private string _BuyingUnitOfMeasure;

		/// <summary>EF poco class property of the entity field 'StandardCostTaxInclusive'.</summary>
		private bool _StandardCostTaxInclusive;

		/// <summary>EF poco class property of the entity field 'StandardCost'.</summary>
		private decimal _StandardCost;

		/// <summary>EF poco class property of the entity field 'RestockingAlertLevel'.</summary>
		private double? _RestockingAlertLevel;

		/// <summary>EF poco class property of the entity field 'DefaultReorderQuantity'.</summary>
		private double? _DefaultReorderQuantity;

		/// <summary>EF poco class property of the entity field 'NumberItemsPerBuyingUnit'.</summary>
		private double? _NumberItemsPerBuyingUnit;

		/// <summary>EF poco class property of the entity field 'LastPurchasedPrice'.</summary>
		private decimal _LastPurchasedPrice;


		/// <summary>
		/// Card and TaxCode are not serialized, so after deserialization they must be loaded again,
		/// while Item is serialized with the entity.
		/// </summary>
		[NonSerialized]
		private Card _Card;

		private Item _Item;

		[NonSerialized]
		private TaxCode _TaxCode;
		
		private void OnCreated() {
			// The object subscribes to its own PropertyChanged event, so its handler runs after
			// every change it reports.
			PropertyChanged += OnPropertyChangedEvent;
		}
		
		private TrackingReference<string> _trackedBuyingUnitOfMeasure = new TrackingReference<string>();
		private TrackingReference<double?> _trackedNumberItemsPerBuyingUnit = new TrackingReference<double?>();

		/// <summary>Constructor.</summary>
		public PurchasedItem() {
			// Navigation fields start empty; they are filled through the setters, InjectParent or
			// the lazy loader.
			this._Card = null;
			this._Item = null;
			this._TaxCode = null;
			OnCreated();
		}
		
		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>Constructor.</summary>
		public PurchasedItem( ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
			// Lets lazy loading run from construction on. _ForceDetectChanges stays null until
			// SetServices supplies it.
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		/// <summary>EF poco class property of the entity field 'RecordID'.</summary>
		/// <param>Represents the internal Id</param>
		[MappedAttribute]
		[Key]
		[Column("RecordID")]

		public int RecordID {
			get { 
				return this._RecordID;
			}
			set {
				if (_RecordID != value) {
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'ChangeCtr'.</summary>
		/// <param>Represents the Change Counter(timestamp) used for optimistic concurrency control.</param>
		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]

		public byte[] ChangeCtr {
			get { 
				return this._ChangeCtr;
			}
			set {
				// Compares array references, not contents, so assigning a new array with the same
				// bytes still counts as a change.
				if (_ChangeCtr != value) {
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'ItemId'.</summary>
		/// <param>Represents the  Id of the item to which this purchased item record is associated</param>
		[MappedAttribute]

		[Column("ItemId")]

		public int ItemId {
			get { 
				return this._ItemId;
			}
			set {
				if (_ItemId != value) {
					this.SendPropertyChanging();
					this._ItemId = value;
					this.SendPropertyChanged("ItemId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'BuyTaxCodeId'.</summary>
		/// <param>Represents the tax code to be used while purchasing this item from the supplier</param>
		[MappedAttribute]

		[Column("BuyTaxCodeId")]

		public int? BuyTaxCodeId {
			get { 
				return this._BuyTaxCodeId;
			}
			set {
				if (_BuyTaxCodeId != value) {
					this.SendPropertyChanging();
					this._BuyTaxCodeId = value;
					this.SendPropertyChanged("BuyTaxCodeId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'SupplierId'.</summary>
		/// <param>Represents the supplier</param>
		[MappedAttribute]

		[Column("SupplierId")]

		public int? SupplierId {
			get { 
				return this._SupplierId;
			}
			set {
				if (_SupplierId != value) {
					this.SendPropertyChanging();
					this._SupplierId = value;
					this.SendPropertyChanged("SupplierId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'SupplierItemNumber'.</summary>
		[MappedAttribute]
		[StringLength(255)]

		[Column("SupplierItemNumber")]

		public string SupplierItemNumber {
			get { 
				return this._SupplierItemNumber;
			}
			set {
				if (_SupplierItemNumber != value) {
					this.SendPropertyChanging();
					this._SupplierItemNumber = value;
					this.SendPropertyChanged("SupplierItemNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'BuyingUnitOfMeasure'.</summary>
		/// <param>Represents the unit of measure for buying</param>
		[MappedAttribute]
		[StringLength(255)]

		[Column("BuyingUnitOfMeasure")]

		public string BuyingUnitOfMeasure {
			get { 
				return this._BuyingUnitOfMeasure;
			}
			set {
				if (_BuyingUnitOfMeasure != value) {
					this.SendPropertyChanging();
					this._BuyingUnitOfMeasure = value;
					this.SendPropertyChanged("BuyingUnitOfMeasure");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'StandardCostTaxInclusive'.</summary>
		[MappedAttribute]

		[Column("StandardCostTaxInclusive")]

		public bool StandardCostTaxInclusive {
			get { 
				return this._StandardCostTaxInclusive;
			}
			set {
				if (_StandardCostTaxInclusive != value) {
					this.SendPropertyChanging();
					this._StandardCostTaxInclusive = value;
					this.SendPropertyChanged("StandardCostTaxInclusive");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'StandardCost'.</summary>
		/// <param>Represents the unit purchase cost of this item in purchasing UOM</param>
		[MappedAttribute]

		[Column("StandardCost")]

		public decimal StandardCost {
			get { 
				return this._StandardCost;
			}
			set {
				if (_StandardCost != value) {
					try {
						// Only a range check: the result is thrown away, and a value that does not
						// fit a SQL decimal(19,6) becomes a NumericOverflow HuxleyDataException
						// before any change event fires, so the field keeps its old value. For
						// example, 1E14 needs 15 integer digits but only 13 are allowed.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					} catch (Exception ex) {
						throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.NumericOverflow, ex);
					}
					this.SendPropertyChanging();
					this._StandardCost = value;
					this.SendPropertyChanged("StandardCost");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'RestockingAlertLevel'.</summary>
		/// <param>Represents the restocking alert level of this item</param>
		[MappedAttribute]

		[Column("RestockingAlertLevel")]

		public double? RestockingAlertLevel {
			get { 
				return this._RestockingAlertLevel;
			}
			set {
				if (_RestockingAlertLevel != value) {
					this.SendPropertyChanging();
					this._RestockingAlertLevel = value;
					this.SendPropertyChanged("RestockingAlertLevel");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'DefaultReorderQuantity'.</summary>
		/// <param>Represents the default quantity to be reordered when the item crosses the restocking alert level</param>
		[MappedAttribute]

		[Column("DefaultReorderQuantity")]

		public double? DefaultReorderQuantity {
			get { 
				return this._DefaultReorderQuantity;
			}
			set {
				if (_DefaultReorderQuantity != value) {
					this.SendPropertyChanging();
					this._DefaultReorderQuantity = value;
					this.SendPropertyChanged("DefaultReorderQuantity");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'NumberItemsPerBuyingUnit'.</summary>
		/// <param>Represents the number of stocking items per unit of buying UOM</param>
		[MappedAttribute]

		[Column("NumberItemsPerBuyingUnit")]

		public double? NumberItemsPerBuyingUnit {
			get { 
				return this._NumberItemsPerBuyingUnit;
			}
			set {
				if (_NumberItemsPerBuyingUnit != value) {
					this.SendPropertyChanging();
					this._NumberItemsPerBuyingUnit = value;
					this.SendPropertyChanged("NumberItemsPerBuyingUnit");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>EF poco class property of the entity field 'LastPurchasedPrice'.</summary>
		[MappedAttribute]

		[Column("LastPurchasedPrice")]

		public decimal LastPurchasedPrice {
			get { 
				return this._LastPurchasedPrice;
			}
			set {
				if (_LastPurchasedPrice != value) {
					try {
						// Same decimal(19,6) range check as StandardCost; a failure leaves the
						// field and subscribers untouched.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					} catch (Exception ex) {
						throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.NumericOverflow, ex);
					}
					this.SendPropertyChanging();
					this._LastPurchasedPrice = value;
					this.SendPropertyChanged("LastPurchasedPrice");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Related entity property 'PurchasedItem.Card - Card_PurchasedItem'.</summary>
		[MappedAttribute]
		private Card Card {
			get {
				// Runs on every read. The loader is given a chance to fill _Card before the field
				// is returned; with no services attached, whatever is already in the field is
				// returned.
				this._LazyLoader?.Load(this, "Card");
				this._LoadInvoker?.Invoke(this._Card);
				return this._Card;
			}
			set {
				if (this._Card != value) {
					SendPropertyChanging();
					this._Card = value;
					SendPropertyChanged("Card");
					if(value != null) {
						// Sets the backing field, not SupplierId, so no change event fires for
						// SupplierId itself. RealId is the linked record's RecordID, which is 0
						// for a record that has not been saved yet.
						this._SupplierId = ((IEntityServices)value).RealId;
					} else {
						this._SupplierId = null;
					}
					((IEntityServices)this).ForceDetectChanges();
				}			
			}
		}

		/// <summary>Related entity property 'PurchasedItem.Item - Item_PurchasedItems'.</summary>
		[MappedAttribute]
		public Item Item {
			get {
				this._LazyLoader?.Load(this, "Item");
				this._LoadInvoker?.Invoke(this._Item);
				return this._Item;
			}
			set {
				Item val = this._Item;
				if (val != value) {
					SendPropertyChanging();
					if (val != null) {
						// The field is cleared before removing this from the old item's
						// collection, so the old item never sees this entity still pointing back
						// at it while the removal runs.
						this._Item = null;
						val.PurchasedItem.Remove(this);
					}
					this._Item = value;
					if (value != null) {
						// Keeps the other side of the link in step: this entity is added to the
						// new item's PurchasedItem collection.
						value.PurchasedItem.Add(this);
						this._ItemId = ((IEntityServices)value).RealId;
					} else {
						// ItemId is a non-nullable int, so clearing the item stores 0 rather than
						// null.
						this._ItemId = 0;
					}
					SendPropertyChanged("Item");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Related entity property 'PurchasedItem.TaxCode - TaxCode_PurchasedItem'.</summary>
		[MappedAttribute]
		private TaxCode TaxCode {
			get {
				this._LazyLoader?.Load(this, "TaxCode");
				this._LoadInvoker?.Invoke(this._TaxCode);
				return this._TaxCode;
			}
			set {
				if (this._TaxCode != value) {
					SendPropertyChanging();
					this._TaxCode = value;
					SendPropertyChanged("TaxCode");
					if(value != null) {
						// Sets _BuyTaxCodeId directly, so no change event fires for BuyTaxCodeId.
						// A null tax code clears the foreign key.
						this._BuyTaxCodeId = ((IEntityServices)value).RealId;
					} else {
						this._BuyTaxCodeId = null;
					}
					((IEntityServices)this).ForceDetectChanges();
				}			
			}
		}


		#region INotifyPropertyChanging/INotifyPropertyChanged
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging() {
			if (PropertyChanging != null) {
				// One shared event object with an empty property name is reused for every
				// property, so PropertyChanging subscribers cannot tell which property is
				// changing.
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		int IEntityServices.RealId { get { return this._RecordID; } }

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges) {
			// Each service is only filled when it is still null, so services already set, for
			// example through the constructor, are kept. The factory delegates are only called for
			// the missing ones.
			if (this._LazyLoader == null) {
				this._LazyLoader = lazyLoader();
			}
			if (this._LoadInvoker == null) {
				this._LoadInvoker = loadInvoker();
			}
			if (this._ForceDetectChanges == null) {
				this._ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// After this call the lazy loading in the navigation getters and ForceDetectChanges do
		/// nothing, until SetServices is called again.
		/// </summary>
		void IEntityServices.ClearServices() {
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges() {
			// Without an attached detector a property change only raises the notify events.
			if (_ForceDetectChanges != null) {
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}

		void IEntityServices.ResetEntityId() {
			// Only RecordID is reset: no change event fires, and links and foreign keys are left
			// as they are.
			this._RecordID = 0;
		}

		protected PurchasedItem(PurchasedItem source)
			: this()
		{
			// Goes through this() first, so the copy subscribes to its own change events before
			// the values are copied.
			Copy(source);
		}

		public override Int32 Id
		{
			get { return RecordID; }
		}

		protected void Copy(PurchasedItem source)
		{
			CopyEntity(source);

			//only clone the attributes in partial to reduce object creation times
			if (source._trackedBuyingUnitOfMeasure != null)
				_trackedBuyingUnitOfMeasure = source._trackedBuyingUnitOfMeasure;
			if (source._trackedNumberItemsPerBuyingUnit != null)
				_trackedNumberItemsPerBuyingUnit = source._trackedNumberItemsPerBuyingUnit;
		}

		public ISAPIPurchasedItem Clone()
		{
			return new PurchasedItem(this);
		}

		public void OnLoaded()
		{
			// Takes a snapshot of the loaded values so they can later be compared with what the
			// properties hold. Calling this again replaces the earlier snapshot.
			_trackedBuyingUnitOfMeasure = new TrackingReference<string>(BuyingUnitOfMeasure);
			_trackedNumberItemsPerBuyingUnit = new TrackingReference<double?>(NumberItemsPerBuyingUnit);
		}

		public TrackingReference<string> TrackedBuyingUnitOfMeasure
		{
			get { return _trackedBuyingUnitOfMeasure; }
		}
		public TrackingReference<double?> TrackedNumberItemsPerBuyingUnit
		{
			get { return _trackedNumberItemsPerBuyingUnit; }
		}

		decimal Huxley.API.Entities.IPurchasedItem.LastPurchasedPrice
		{
			// Passes through to the ISAPIPurchasedItem member, which reads the public property, so
			// every route returns the same value.
			get { return ((ISAPIPurchasedItem)this).LastPurchasedPrice; }
		}

		decimal ISAPIPurchasedItem.LastPurchasedPrice
		{
			get { return LastPurchasedPrice; }
			// Goes through the public setter, so the range check and change events still apply.
			set { LastPurchasedPrice = value; }
		}

		/// <param name="item"> This is the item object in which PurchasedItem is a property. Injecting it here, so that a separate database call is not made to read item to get the reference for parent item.</param>
		public void InjectParent(Item item)
		{
			// Sets the field only. No change event fires, the item's PurchasedItem collection is
			// not updated and ItemId is left as it is.
			_Item = item;
		}

		public static PurchasedItem CreateFromDynamic(dynamic purItemDynamic, Item itemObj)
		{
			if (purItemDynamic == null)
				return null;

			// Writes the backing fields directly, so no change events fire, ForceDetectChanges is
			// not called and the precision check on StandardCost and LastPurchasedPrice is
			// skipped. Each cast on the dynamic value throws RuntimeBinderException when the
			// member is missing or cannot convert; casting null to int, decimal or bool also
			// throws. itemObj is not assigned to the new object.
			var purItemObj = new PurchasedItem
			{
				_BuyingUnitOfMeasure = (String)purItemDynamic.BuyingUnitOfMeasure,
				_BuyTaxCodeId = (int?)purItemDynamic.BuyTaxCodeId,
				_ChangeCtr = (byte[])purItemDynamic.ChangeCtr,
				_DefaultReorderQuantity = (double?)purItemDynamic.DefaultReorderQuantity,
				_ItemId = (int)purItemDynamic.ItemId,
				_LastPurchasedPrice = (decimal)purItemDynamic.LastPurchasedPrice,
				_NumberItemsPerBuyingUnit = (double?)purItemDynamic.NumberItemsPerBuyingUnit,
				_RecordID = (int)purItemDynamic.RecordID,
				_RestockingAlertLevel = (double?)purItemDynamic.RestockingAlertLevel,
				_StandardCost = (decimal)purItemDynamic.StandardCost,
				_SupplierId = (int?)purItemDynamic.SupplierId,
				_SupplierItemNumber = (string)purItemDynamic.SupplierItemNumber,
				_StandardCostTaxInclusive = (bool)purItemDynamic.StandardCostTaxInclusive,
			};
			return purItemObj;
		}
	}
}
