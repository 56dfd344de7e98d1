/*
 * Entity for a SoldItemPriceMatrixLine row, linking a sold item and a price level to a quantity
 * and the price for that quantity. Each property setter does nothing when the value is unchanged.
 * Otherwise it raises PropertyChanging, stores the value, raises PropertyChanged and asks the
 * injected change-detection service to re-check the entity. The navigation getters lazy-load
 * through ILazyLoader and ILoadInvoker, and the navigation setters copy the related entity's
 * RealId into the foreign-key field. SetServices attaches the services and ClearServices detaches
 * them, while CreateFromDynamic writes the backing fields directly and so bypasses all setter
 * logic.
 */
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity class which represents the entity 'SoldItemPriceMatrixLine'.<br /><br />
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DataAnnotations.Schema.Table("SoldItemPriceMatrixLine")]
	public class SoldItemPriceMatrixLine: BusinessObject, IBusinessEntity, ISAPISoldItemPriceMatrixLine
	{
		/// <summary>
		/// Shared by every instance, so changing notifications carry an empty property name and
		/// listeners cannot tell which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _SoldItemId;
		private int _PriceLevelId;
		private double _Quantity;
		private decimal _PriceForQuantity;
		[NonSerialized]
		private PriceLevel _PriceLevel;
		private SoldItem _SoldItem;
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		/// <summary>Event which is raised when the value of a property is changing.</summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		/// <summary>Event which is raised when the value of a property is changed.</summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnCreated()
		{
			// OnPropertyChangedEvent comes from BusinessObject, so the base class sees every
			// PropertyChanged this instance raises.
			PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}

		/// <summary>Initializes a new instance of the <see cref="SoldItemPriceMatrixLine"/> class.</summary>
		public SoldItemPriceMatrixLine() : base()
		{
			_PriceLevel=null;
			_SoldItem=null;

			OnCreated();
		}

		/// <summary>Initializes a new instance of the <see cref="SoldItemPriceMatrixLine"/> class.</summary>
		/// <param name="lazyLoader">The lazy loader service.</param>
		/// <param name="loadInvoker">The load invoker service.</param>
		public SoldItemPriceMatrixLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// _ForceDetectChanges is not passed here and stays null until SetServices fills it.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Key]
		[System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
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

		[Mapped]
		[System.ComponentModel.DataAnnotations.Timestamp]
		[System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr 
		{
			get { return _ChangeCtr; }
			set
			{
				// Arrays are compared by reference, so assigning a new array with identical bytes
				// still counts as a change.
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
		[System.ComponentModel.DataAnnotations.Schema.Column("SoldItemId")]
		public int SoldItemId 
		{
			get { return _SoldItemId; }
			set
			{
				if(_SoldItemId != value)
				{
					SendPropertyChanging();
					_SoldItemId = value;
					SendPropertyChanged("SoldItemId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("PriceLevelId")]
		public int PriceLevelId 
		{
			get { return _PriceLevelId; }
			set
			{
				if(_PriceLevelId != value)
				{
					SendPropertyChanging();
					_PriceLevelId = value;
					SendPropertyChanged("PriceLevelId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("Quantity")]
		public double Quantity 
		{
			get { return _Quantity; }
			set
			{
				// NaN never equals itself, so assigning NaN counts as a change every time, even
				// when the field already holds NaN.
				if(_Quantity != value)
				{
					SendPropertyChanging();
					_Quantity = value;
					SendPropertyChanged("Quantity");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("PriceForQuantity")]
		public decimal PriceForQuantity 
		{
			get { return _PriceForQuantity; }
			set
			{
				if(_PriceForQuantity != value)
				{
					try
					{
						// The result is discarded; the call only checks that the value fits
						// decimal(19,6), which leaves 13 digits before the point. For example,
						// 10000000000000 has 14 integer digits, fails here and is rethrown as
						// HuxleyDataException with DECIMAL_OUTOFRANGE. The field is left unchanged
						// and no events are raised.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DECIMAL_OUTOFRANGE, ex);
					}
					SendPropertyChanging();
					_PriceForQuantity = value;
					SendPropertyChanged("PriceForQuantity");
					((IEntityServices)this).ForceDetectChanges(); 
				}
			}
		}

		/// <summary>Sets the related entity of type 'PriceLevel' to this entity using FK field 'PriceLevelId'.</summary>
		[Mapped]
		private PriceLevel PriceLevel
		{
			get
			{
				// With no loader attached, the getter returns whatever the field holds, which may
				// be null even when PriceLevelId is set.
				_LazyLoader?.Load(this, nameof(PriceLevel));
				_LoadInvoker?.Invoke(_PriceLevel);
				return _PriceLevel;
			}
			set
			{
				if(_PriceLevel != value)
				{
					SendPropertyChanging();
					_PriceLevel = value;
					SendPropertyChanged("PriceLevel");
					// PriceLevelId is written to its field after PriceLevel's changed event. No
					// PriceLevelId notification is raised, so handlers of that event still see the
					// old id.
					if (value != null)
						_PriceLevelId = ((IEntityServices)value).RealId;
					else
						_PriceLevelId = 0;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Sets the related entity of type 'SoldItem' to this entity using FK field 'SoldItemId'.</summary>
		[Mapped]
		public SoldItem SoldItem
		{
			get
			{
				_LazyLoader?.Load(this, nameof(SoldItem));
				_LoadInvoker?.Invoke(_SoldItem);
				return _SoldItem;
			}
			set
			{
				// The old owner is kept in a local because _SoldItem is cleared before the old
				// owner's collection is updated.
				var instance = _SoldItem;
				if(instance != value)
				{
					SendPropertyChanging();
					if(instance != null)
					{
						// The back-reference is dropped before Remove so that the old owner's
						// collection is updated while this line no longer points at it.
						_SoldItem = null;
						instance.SoldItemPriceMatrixLine.Remove(this);
					}
					_SoldItem = value;
					if(value != null)
					{
						// Adding to the new owner's collection keeps both sides of the
						// relationship in step. The foreign key follows the owner's RealId, or 0
						// when the owner is null.
						value.SoldItemPriceMatrixLine.Add(this);
						_SoldItemId = ((IEntityServices)value).RealId;
					}
					else
						_SoldItemId = 0;
					// Unlike PriceLevel, the changed event here fires only after the collections
					// and SoldItemId are updated.
					SendPropertyChanged("SoldItem");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Exposes the raw key that navigation setters copy into foreign-key fields, as PriceLevel
		/// and SoldItem do with their targets here.
		/// </summary>
		int IEntityServices.RealId => _RecordID;

		/// <summary>Raises the PropertyChanging event.</summary>
		protected virtual void SendPropertyChanging()
		{
			// Copying the delegate to a local first means a handler removed between the null check
			// and the call cannot cause a null invocation.
			PropertyChangingEventHandler eventHandler = PropertyChanging;
			if(eventHandler != null)
				eventHandler(this, emptyChangingEventArgs);
		}

		/// <summary>Raises the PropertyChanged event.<br /></summary>
		/// <param name="propertyName">Name of the property.</param>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			PropertyChangedEventHandler eventHandler = PropertyChanged;
			if(eventHandler != null)
				eventHandler(this, new PropertyChangedEventArgs(propertyName));
		}

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Only empty slots are filled, so services given to the constructor are kept and their
			// factories are not called.
			if (_LazyLoader == null)
				_LazyLoader = lazyLoader();
			if (_LoadInvoker == null)
				_LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

		void IEntityServices.ClearServices()
		{
			// After this, the navigation getters return their fields without loading and setters
			// no longer trigger change detection.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			_ForceDetectChanges?.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// Resets the key to 0 directly, with no change events and no change detection.
			_RecordID = default(int);
		}

		/// <summary>Initializes a new instance of the <see cref="SoldItemPriceMatrixLine"/> class. Called by Clone().</summary>
		/// <param name="source">The source entity.</param>
		protected SoldItemPriceMatrixLine(SoldItemPriceMatrixLine source) : this()
		{
			Copy(source);
		}

        public override int Id { get => RecordID; }

        #region Clone methods
        /// <summary>Copies the values of the <see cref="SoldItemPriceMatrixLine"/> instance 'priceMatrixLine' to this instance.</summary>
        /// <param name="priceMatrixLine">The price matrix line.</param>
        protected void Copy(SoldItemPriceMatrixLine priceMatrixLine)
        {
            // All copying is delegated to CopyEntity in the base class.
            CopyEntity(priceMatrixLine);
        }

        /// <summary>Clones this entity.</summary>
        /// <returns>A clone of this entity.</returns>
        public ISAPISoldItemPriceMatrixLine Clone()
        {
            // Builds the copy through the protected copy constructor.
            return new SoldItemPriceMatrixLine(this);
        }

        /// <summary>Create from dynamic object.</summary>
        /// <param name="soldItemMatrixLineDynamic">The sold item matrix line dynamic.</param>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public static SoldItemPriceMatrixLine CreateFromDynamic(dynamic soldItemMatrixLineDynamic, SoldItem item)
        {
            var toReturn = new SoldItemPriceMatrixLine();

            // When RecordID2 is null, no line is built and null is returned; the instance created
            // above is discarded.
            if (soldItemMatrixLineDynamic.RecordID2 == null) return null;

            // Writing fields directly skips the setters, so no events fire, PriceForQuantity is
            // not range-checked and change detection is not asked. Each dynamic value is converted
            // to the field's type at run time and throws if it cannot be.
            toReturn._ChangeCtr = soldItemMatrixLineDynamic.ChangeCtr2;
            toReturn._PriceForQuantity = soldItemMatrixLineDynamic.PriceForQuantity;
            toReturn._PriceLevelId = soldItemMatrixLineDynamic.PriceLevelId;
            toReturn._Quantity = soldItemMatrixLineDynamic.Quantity;
            toReturn._RecordID = soldItemMatrixLineDynamic.RecordID2;
            toReturn._SoldItemId = soldItemMatrixLineDynamic.SoldItemId;
            // Only the back-reference is set. The line is not added to item's collection, and
            // SoldItemId keeps the dynamic value instead of the item's RealId.
            toReturn._SoldItem = item;

            return toReturn;
        }
        #endregion
    }
}
