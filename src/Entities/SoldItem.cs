/*
 * Maps one row of the SoldItem table as an Entity Framework Core entity that raises change events
 * and pushes edits to an injected change detector. Each mapped scalar setter does nothing when the
 * value is equal; otherwise it raises PropertyChanging, stores the value, raises PropertyChanged
 * and calls ForceDetectChanges. Navigation getters first ask the lazy loader, then the load
 * invoker, before returning the field. Navigation setters keep the matching foreign-key field in
 * step. Price matrix lines sit in a NotifyingHashSet whose attach and detach callbacks set each
 * line's back-reference. Instances can also be built by copying another SoldItem or from dynamic
 * query rows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;




namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()]
	[Table("SoldItem")]
	public class SoldItem : BusinessObject, IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPISoldItem, ISoldItem
	{
		/// <summary>
		/// One shared instance with an empty property name, so every PropertyChanging raised here
		/// carries no property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _RecordID;
		private Byte[] _ChangeCtr;
		private Int32 _ItemId;
		private Decimal? _BaseSellingPrice;
		private Int32? _SellTaxCodeId;
		private String _SellingUnitOfMeasure;
		private Double? _NumberItemsPerSellingUnit;
		private Int32 _CalcSalesTaxOn;
		private Int32? _TaxBasisRelatedPriceLevelId;
		private Boolean _IsInclusive;
		private Item _Item;
		/// <summary>
		/// _Item has no NonSerialized mark, so serializing a SoldItem also carries its Item, while
		/// PriceLevel and TaxCode are dropped.
		/// </summary>
		[NonSerialized]
		private PriceLevel _PriceLevel;
		[NonSerialized]
		private TaxCode _TaxCode;
		private ICollection<SoldItemPriceMatrixLine> _SoldItemPriceMatrixLine;

		/// <summary>
		/// The service fields are not serialized, so after deserialization getters skip loading and
		/// setters skip ForceDetectChanges until SetServices runs.
		/// </summary>
		[NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#region Extensibility Method Definitions

		/// <summary>
		/// Trace on a new instance: _CalcSalesTaxOn is written straight to the field, so no event
		/// is raised. IsInclusive = false finds the field already false and does nothing.
		/// BaseSellingPrice = 0 passes the range check and raises events, but no handler is
		/// attached yet. The subscription comes last for that reason.
		/// </summary>
		private void OnCreated()
		{
			// For set default values exactly like Legacy Server Entities
			_CalcSalesTaxOn = (int)CalculateSalesTaxOn.ITEM_DETAILS;
			IsInclusive = false;
			BaseSellingPrice = 0;
			PropertyChanged += OnPropertyChangedEvent;
		}

		
		#endregion

		/// <summary>
		/// These stay empty trackers until OnLoaded replaces them with snapshots of the loaded
		/// values.
		/// </summary>
		private TrackingReference<string> _trackedSellingUnitOfMeasure = new TrackingReference<String>();
		private TrackingReference<double?> _trackedNumberItemsPerSellingUnit = new TrackingReference<Double?>();

		public SoldItem()
		{
			_Item = null;
			_PriceLevel = null;
			_TaxCode = null;
			// Passing this object and both callbacks makes every later add or remove through this
			// set run attach_ or detach_SoldItemPriceMatrixLine.
			_SoldItemPriceMatrixLine = new NotifyingHashSet<SoldItemPriceMatrixLine>(this, attach_SoldItemPriceMatrixLine, detach_SoldItemPriceMatrixLine);

			// Runs after the collection exists and before any loader is set, so the defaults cause
			// no loading or change detection.
			OnCreated();
		}

		/// <summary>
		/// Takes an ILazyLoader so EF Core's lazy loading can bind to it; this() runs first, so the
		/// defaults are already in place when the services arrive.
		/// </summary>
		public SoldItem(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker ) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}


		[Mapped]
		[global::System.ComponentModel.DataAnnotations.Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				// Assigning an equal value raises no events and does not call ForceDetectChanges;
				// every scalar setter below follows the same pattern.
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[global::System.ComponentModel.DataAnnotations.Timestamp]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Arrays are compared by reference, so a new array with identical bytes still
				// counts as a change.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("ItemId")]
		public Int32 ItemId
		{
			get { return _ItemId; }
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
		
		[Mapped]
		[Column("BaseSellingPrice")]
		public Decimal? BaseSellingPrice
		{
			get { return _BaseSellingPrice; }
			set
			{
				if (_BaseSellingPrice != value)
				{
					// Null skips the check. The converted result is thrown away, because the call
					// only tests that the value fits DECIMAL(19,6), which leaves 13 integer
					// digits. For example, 9999999999999.5 passes and 10000000000000 throws.
					if (value != null)
					{
						try {
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex) {
							// The field keeps its old value and no events are raised when the
							// range check fails.
							throw new HuxleyDataException (ExceptionCodes.EXCEPTION_ARITHMETIC_OVERFLOW, ex);
						}
					}
	
					SendPropertyChanging();
					_BaseSellingPrice = value;
					SendPropertyChanged("BaseSellingPrice");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("SellTaxCodeId")]
		public Int32? SellTaxCodeId
		{
			get { return _SellTaxCodeId; }
			set
			{
				if (_SellTaxCodeId != value)
				{
					SendPropertyChanging();
					_SellTaxCodeId = value;
					SendPropertyChanged("SellTaxCodeId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("SellingUnitOfMeasure")]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		public String SellingUnitOfMeasure
		{
			get { return _SellingUnitOfMeasure; }
			set
			{
				if (_SellingUnitOfMeasure != value)
				{
					SendPropertyChanging();
					_SellingUnitOfMeasure = value;
					SendPropertyChanged("SellingUnitOfMeasure");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("NumberItemsPerSellingUnit")]
		public Double? NumberItemsPerSellingUnit
		{
			get { return _NumberItemsPerSellingUnit; }
			set
			{
				if (_NumberItemsPerSellingUnit != value)
				{
					SendPropertyChanging();
					_NumberItemsPerSellingUnit = value;
					SendPropertyChanged("NumberItemsPerSellingUnit");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("CalcSalesTaxOn")]
		public Int32 CalcSalesTaxOn
		{
			get { return _CalcSalesTaxOn; }
			set
			{
				if (_CalcSalesTaxOn != value)
				{
					SendPropertyChanging();
					_CalcSalesTaxOn = value;
					SendPropertyChanged("CalcSalesTaxOn");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("TaxBasisRelatedPriceLevelId")]
		public Int32? TaxBasisRelatedPriceLevelId
		{
			get { return _TaxBasisRelatedPriceLevelId; }
			set
			{
				if (_TaxBasisRelatedPriceLevelId != value)
				{
					SendPropertyChanging();
					_TaxBasisRelatedPriceLevelId = value;
					SendPropertyChanged("TaxBasisRelatedPriceLevelId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		[Column("IsInclusive")]
		public Boolean IsInclusive
		{
			get { return _IsInclusive; }
			set
			{
				if (_IsInclusive != value)
				{
					SendPropertyChanging();
					_IsInclusive = value;
					SendPropertyChanged("IsInclusive");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		public Item Item
		{
			get
			{
				_LazyLoader?.Load(this, "Item");
				_LoadInvoker?.Invoke(_Item);
				return _Item;
			}
			set
			{
				// Identity, not equality, decides whether the navigation changed.
				if (!Object.ReferenceEquals(_Item, value))
				{
					var previousValue = _Item;
					SendPropertyChanging();
					if (previousValue != null)
					{
						// _Item is cleared before the old Item's collection is updated, so during
						// that removal this object no longer points at previousValue.
						_Item = null;
						previousValue.SoldItem.Remove(this);
					}
					_Item = value;
					if (value != null)
					{
						// Registers on the new parent's collection, then copies the parent's
						// RealId straight into _ItemId, so no ItemId event is raised.
						value.SoldItem.Add(this);
						_ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the navigation sets the foreign key to 0, not to null.
						_ItemId = default(Int32);
					}
					SendPropertyChanged("Item");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		private PriceLevel PriceLevel
		{
			get
			{
				_LazyLoader?.Load(this, "PriceLevel");
				_LoadInvoker?.Invoke(_PriceLevel);
				return _PriceLevel;
			}
			set
			{
				if (!Object.ReferenceEquals(_PriceLevel, value))
				{
					SendPropertyChanging();
					_PriceLevel = value;
					SendPropertyChanged("PriceLevel");
					// Only a PriceLevel event is raised; TaxBasisRelatedPriceLevelId changes
					// through its field, without its own event.
					if (value != null)
					{						
						_TaxBasisRelatedPriceLevelId = ((IEntityServices)value).RealId;
						
					}
					else
					{
						_TaxBasisRelatedPriceLevelId = default(Int32?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		private TaxCode TaxCode
		{
			get
			{
				_LazyLoader?.Load(this, "TaxCode");
				_LoadInvoker?.Invoke(_TaxCode);
				return _TaxCode;
			}
			set
			{
				if (!Object.ReferenceEquals(_TaxCode, value))
				{
					SendPropertyChanging();
					_TaxCode = value;
					SendPropertyChanged("TaxCode");
					// As with PriceLevel, SellTaxCodeId is updated through the field, and only a
					// TaxCode event is raised.
					if (value != null)
					{						
						_SellTaxCodeId = ((IEntityServices)value).RealId;
						
					}
					else
					{
						_SellTaxCodeId = default(Int32?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[Mapped]
		public ICollection<SoldItemPriceMatrixLine> SoldItemPriceMatrixLine
		{
			get
			{
				_LazyLoader?.Load(this, "SoldItemPriceMatrixLine");
				_LoadInvoker?.Invoke(_SoldItemPriceMatrixLine);
				return _SoldItemPriceMatrixLine;
			}
			set
			{
				// There is no equality check, so every assignment calls ForceDetectChanges. Only a
				// NotifyingHashSet receives this entity's services.
				_SoldItemPriceMatrixLine = value;
				((value as NotifyingHashSet<SoldItemPriceMatrixLine>))?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		int IEntityServices.RealId
		{
			// Other entities read this value to fill their foreign keys; it is 0 until a key is
			// assigned.
			get { return _RecordID; }
		}
		
		
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
				PropertyChanging.Invoke(this, emptyChangingEventArgs);
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			// A new args object is made per call, so listeners receive the property name.
			if (PropertyChanged != null)
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}


		private void attach_SoldItemPriceMatrixLine(SoldItemPriceMatrixLine entity)
		{
			// Adding a line to the owned set sets the line's SoldItem to this object; detach sets
			// it back to null.
			SendPropertyChanging();
			entity.SoldItem = this;
		}

		private void detach_SoldItemPriceMatrixLine(SoldItemPriceMatrixLine entity)
		{
			SendPropertyChanging();
			entity.SoldItem = null;
		}

		void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each service is filled only while still null, so a loader passed to the constructor
			// is kept, and a factory is called only when its field is empty.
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
			// Once cleared, navigation getters return their fields without loading and setters
			// stop forcing change detection.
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
			// Writes the field directly: no events and no change detection.
			_RecordID = 0;
		}

		#region Extension Methods
		

		protected SoldItem(SoldItem source) : this()
		{
			// this() first builds the empty collection and defaults, which Copy then fills or
			// overwrites.
			Copy(source);
		}


		public void OnLoaded()
		{
			// Snapshots the current values so the trackers start from what was loaded.
			this._trackedSellingUnitOfMeasure = new TrackingReference<string>(this.SellingUnitOfMeasure);
			this._trackedNumberItemsPerSellingUnit = new TrackingReference<double?>(this.NumberItemsPerSellingUnit);
		}

		public TrackingReference<string> TrackedSellingUnitOfMeasure
		{
			get { return this._trackedSellingUnitOfMeasure; }
		}

		public TrackingReference<double?> TrackedNumberItemsPerSellingUnit
		{
			get { return this._trackedNumberItemsPerSellingUnit; }
		}

		public IList<ISoldItemPriceMatrixLine> PriceMatrix
		{
			// Returns the tracking collection built by TrackingPriceMatrix.
			get { return this.TrackingPriceMatrix; }
			set { this.TrackingPriceMatrix = (EntityTrackingCollection<ISoldItemPriceMatrixLine, ISAPISoldItemPriceMatrixLine, SoldItemPriceMatrixLine>)value; }
		}

		private EntityTrackingCollection<ISoldItemPriceMatrixLine, ISAPISoldItemPriceMatrixLine, SoldItemPriceMatrixLine> _trackingPriceMatrix;

		public EntityTrackingCollection<ISoldItemPriceMatrixLine, ISAPISoldItemPriceMatrixLine, SoldItemPriceMatrixLine> TrackingPriceMatrix
		{
			get
			{
				// Built on first access from SoldItemPriceMatrixLine, so that first read can
				// lazy-load the lines.
				if (this._trackingPriceMatrix == null)
					this._trackingPriceMatrix = new EntityTrackingCollection<ISoldItemPriceMatrixLine, ISAPISoldItemPriceMatrixLine, SoldItemPriceMatrixLine>(this.SoldItemPriceMatrixLine.Cast<ISoldItemPriceMatrixLine>());

				return this._trackingPriceMatrix;
			}
			set { }
		}

		CalculateSalesTaxOn ISoldItem.CalcSalesTaxOn
		{
			// Exposes the stored int as the enum. The setter writes the field directly, so unlike
			// the public CalcSalesTaxOn it raises no events and skips change detection.
			get { return (CalculateSalesTaxOn)this._CalcSalesTaxOn; }
			set { this._CalcSalesTaxOn = (int)value;}
		}
		public override int Id
		{
			// Same value as RecordID and IEntityServices.RealId.
			get { return this.RecordID; }
		}

		protected void Copy(SoldItem source)
		{
			CopyEntity(source);
			// Both the tracking collection clone and each line lookup use the same clone context,
			// so each source line maps to the same clone in both places. Adding those clones
			// through the owned set runs attach, which points every cloned line at this copy.
			using (var cloneContext = source.TrackingPriceMatrix.NewCloneContext())
			{
				this._trackingPriceMatrix = source.TrackingPriceMatrix.Clone(cloneContext);
				foreach (var SoldItemPriceMatrixLine in source.SoldItemPriceMatrixLine)
				{
					this.SoldItemPriceMatrixLine.Add((SoldItemPriceMatrixLine)cloneContext.Resolve(SoldItemPriceMatrixLine));
				}
			}
			if(source._trackedSellingUnitOfMeasure != null) {
				// The tracker objects are shared by reference, not duplicated, so the copy and the
				// source hold the same trackers.
				this._trackedSellingUnitOfMeasure = source._trackedSellingUnitOfMeasure;
			}
			if(source._trackedNumberItemsPerSellingUnit != null) {
				this._trackedNumberItemsPerSellingUnit = source._trackedNumberItemsPerSellingUnit;
			}
		}

		public ISAPISoldItem Clone ()
		{
			// The clone is built by the protected copy constructor, which runs Copy.
			return new SoldItem(this);
		}
		Int32? ISoldItem.TaxBasisPriceLevelId
		{
			get { return this.TaxBasisRelatedPriceLevelId; }
			set { this.TaxBasisRelatedPriceLevelId = value; }
		}

		public void InjectParent(Item item)
		{
			// Sets only the field: _ItemId is unchanged, this object is not added to
			// item.SoldItem, and no events are raised.
			this._Item = item;
		}

		#endregion

		#region dynamic creation

		public static SoldItem
			CreateFromDynamic(dynamic soldItemDynamic, Item itemObj)
		{
			// Both a null input and an empty row list give null rather than an empty SoldItem.
			if (soldItemDynamic == null)
				return null;

			if (soldItemDynamic.Count == 0)
				return null;

			// The scalar fields come from the first row only.
			var itemInfo = soldItemDynamic[0];

			var soldItemObj = new SoldItem();
			// These are dynamic assignments, so a row value whose type cannot convert to the field
			// type fails at run time. Writing fields rather than properties raises no events over
			// the defaults from OnCreated.
			soldItemObj._BaseSellingPrice = itemInfo.BaseSellingPrice;
			soldItemObj._CalcSalesTaxOn = itemInfo.CalcSalesTaxOn;
			soldItemObj._ChangeCtr = itemInfo.ChangeCtr;
			soldItemObj._IsInclusive = itemInfo.IsInclusive;
			soldItemObj._ItemId = itemInfo.ItemId;
			soldItemObj._NumberItemsPerSellingUnit = itemInfo.NumberItemsPerSellingUnit;
			soldItemObj._RecordID = itemInfo.RecordID;
			soldItemObj._SellingUnitOfMeasure = itemInfo.SellingUnitOfMeasure;
			soldItemObj._SellTaxCodeId = itemInfo.SellTaxCodeId;
			soldItemObj._TaxBasisRelatedPriceLevelId = itemInfo.TaxBasisRelatedPriceLevelId;
			// Replaces the constructor's set with one that has no owner or callbacks, so adding
			// lines does not run attach. The back-reference relies on the line factory, which is
			// given soldItemObj.
			soldItemObj._SoldItemPriceMatrixLine = new NotifyingHashSet<SoldItemPriceMatrixLine>();

			// Every row, including the first, is offered to the line factory; rows for which it
			// returns null are skipped.
			foreach (var soldItemPrice in soldItemDynamic)
			{
				var soldItemPriceMatrixObj =
					VALNEVIK.Huxley.BusinessLayer.Entities.SoldItemPriceMatrixLine.CreateFromDynamic(soldItemPrice, soldItemObj);

				if (soldItemPriceMatrixObj != null)
					soldItemObj._SoldItemPriceMatrixLine.Add(soldItemPriceMatrixObj);
			}

			return soldItemObj;
		}
		#endregion
	}
}
