/*
 * Maps one row of the ItemRegister table: per item, year and month totals for purchased units and
 * amount, sold units and amount, and cost of sales. Setters use the same unchanged check,
 * PropertyChanging, store, PropertyChanged and change-detection steps, and the five decimal totals
 * are first checked to fit a decimal(19,6) column, throwing HuxleyDataException when they do not.
 * The private Item navigation keeps the item's ItemRegister collection in step with this register.
 * GetKey builds and caches an ItemRegisterKey from ItemId, Year and Month, and Clone copies the
 * entity through the protected copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using BusinessObject = VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable,Table("ItemRegister")]
    public class ItemRegister : BusinessObject, IBusinessEntity, ISAPIItemRegister, IItemRegister, IPeriodicValue<ItemRegisterKey>, IAggregateRoot, ICloneable<ISAPIItemRegister>
    {
        #region Private Properties
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _ItemId;
        private int _Year;
        private int _Month;
        private decimal? _PurchaseUnits;
        private decimal? _PurchaseAmount;
        private decimal? _SoldUnits;
        private decimal? _SoldAmount;
        private decimal? _CostOfSales;
        [NonSerialized] private Item _Item;
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        /// <summary>
        /// Null until GetKey first runs; from then on that same key object is returned.
        /// </summary>
        private ItemRegisterKey _registerKey;
        #endregion
        #region Constructors
        /// <summary>
        /// Subscribes OnPropertyChangedEvent to this instance's own PropertyChanged; every
        /// constructor chains to the parameterless one, so each constructed instance, clones
        /// included, is subscribed once.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }
        public ItemRegister()
        {
            _Item = null;
            OnCreated();
        }
        
        /// <summary>
        /// Supplies only the loader and invoker; the change detector arrives later through
        /// SetServices, and until then the detection calls in setters do nothing.
        /// </summary>
        public ItemRegister(ILazyLoader lazyLoader, ILoadInvoker loadInvoker):this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Primary key, also returned by Id and RealId; ResetEntityId zeroes the field without
        /// events.
        /// </summary>
        [Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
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
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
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
        public int ItemId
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

        /// <summary>
        /// Year and Month together with ItemId form the register key; changing any of them after
        /// GetKey has run leaves the cached key as it was.
        /// </summary>
        [Mapped]
        [Column("Year")]
        public int Year
        {
            get { return _Year; }
            set
            {
                if (_Year != value)
                {
                    SendPropertyChanging();
                    _Year = value;
                    SendPropertyChanged("Year");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Month")]
        public int Month
        {
            get { return _Month; }
            set
            {
                if (_Month != value)
                {
                    SendPropertyChanging();
                    _Month = value;
                    SendPropertyChanged("Month");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// A non-null value is converted to SqlDecimal with precision 19 and scale 6 and the result
        /// discarded, purely as a range check: 19 minus 6 leaves 13 integer digits, so
        /// 9999999999999.5 passes while 10000000000000 makes the conversion throw, rethrown as
        /// HuxleyDataException with DATABASEDECIMALPRECISIONERROR and the original as inner
        /// exception. The check runs before SendPropertyChanging, so a rejected value raises no
        /// events and leaves the field unchanged; null skips the check.
        /// </summary>
        [Mapped]
        [Column("PurchaseUnits")]
        public decimal? PurchaseUnits
        {
            get { return _PurchaseUnits; }
            set
            {
                if (_PurchaseUnits != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.GetValueOrDefault()), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DATABASEDECIMALPRECISIONERROR, ex);
                        }
                    }
                    SendPropertyChanging();
                    _PurchaseUnits = value;
                    SendPropertyChanged("PurchaseUnits");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Same decimal(19,6) range check before any change as PurchaseUnits.
        /// </summary>
        [Mapped]
        [Column("PurchaseAmount")]
        public decimal? PurchaseAmount
        {
            get { return _PurchaseAmount; }
            set
            {
                if (_PurchaseAmount != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.GetValueOrDefault()), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DATABASEDECIMALPRECISIONERROR, ex);
                        }
                    }
                    SendPropertyChanging();
                    _PurchaseAmount = value;
                    SendPropertyChanged("PurchaseAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Same decimal(19,6) range check before any change as PurchaseUnits.
        /// </summary>
        [Mapped]
        [Column("SoldUnits")]
        public decimal? SoldUnits
        {
            get { return _SoldUnits; }
            set
            {
                if (_SoldUnits != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.GetValueOrDefault()), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DATABASEDECIMALPRECISIONERROR, ex);
                        }
                    }
                    SendPropertyChanging();
                    _SoldUnits = value;
                    SendPropertyChanged("SoldUnits");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Same decimal(19,6) range check before any change as PurchaseUnits.
        /// </summary>
        [Mapped]
        [Column("SoldAmount")]
        public decimal? SoldAmount
        {
            get { return _SoldAmount; }
            set
            {
                if (_SoldAmount != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.GetValueOrDefault()), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DATABASEDECIMALPRECISIONERROR, ex);
                        }
                    }
                    SendPropertyChanging();
                    _SoldAmount = value;
                    SendPropertyChanged("SoldAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Same decimal(19,6) range check before any change as PurchaseUnits.
        /// </summary>
        [Mapped]
        [Column("CostOfSales")]
        public decimal? CostOfSales
        {
            get { return _CostOfSales; }
            set
            {
                if (_CostOfSales != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.GetValueOrDefault()), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DATABASEDECIMALPRECISIONERROR, ex);
                        }
                    }
                    SendPropertyChanging();
                    _CostOfSales = value;
                    SendPropertyChanged("CostOfSales");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        #region Navigation Properties

        [Mapped]
        
        private Item Item
        {
            // Each read asks the lazy loader to load the "Item" reference and then passes the
            // current field to the load invoker before returning it.
            get
            {
                    _LazyLoader?.Load(this, "Item");
                _LoadInvoker?.Invoke(_Item);
                return _Item;
            }
            set
            {
                // The steps run in a fixed order: _Item is cleared before this register is removed
                // from the old item's ItemRegister collection, the new item is stored before this
                // register is added to its collection, and PropertyChanged fires only after both
                // collections and _ItemId are updated. _ItemId is set directly from RealId,
                // bypassing the ItemId setter; a null item sets it to 0.
                Item prev = _Item;
                if (!(ReferenceEquals(prev, value)))
                {
                    SendPropertyChanging();
                    if (prev != null)
                    {
                        _Item = null;
                        prev.ItemRegister.Remove(this);
                    }
                    _Item = value;
                    if (value != null)
                    {
                        value.ItemRegister.Add(this);
                        _ItemId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ItemId = default(int);
                    }
                    SendPropertyChanged("Item");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion      
        #region IPOCO Event Wireups
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// One shared instance with an empty property name serves every PropertyChanging event, so
        /// the name of the changing property is never reported.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region IEntityServices Members
        /// <summary>
        /// A factory is invoked only when its service is still null, so repeated calls keep the
        /// services already assigned; ClearServices must run before replacing them.
        /// </summary>
        void IEntityServices.SetServices(
            Func<ILazyLoader> lazyLoader, 
            Func<ILoadInvoker> loadInvoker,
            Func<IForceDetectChanges> forceDetectChanges )
        {
            // Set _LazyLoader on the first call
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();
            // Set _LoadInvoker on the first call
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();
            // Set _ForceDetectChanges on the first call
            if ( _ForceDetectChanges == null )
                _ForceDetectChanges = forceDetectChanges();
        }

        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // If _ForceDetectChanges is defined, call it
            _ForceDetectChanges?.ForceDetectChanges();
        }

        /// <summary>
        /// Clears only the key field; no events are raised and the cached _registerKey is
        /// untouched.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        int IEntityServices.RealId => RecordID;
        #endregion
        #endregion

        #region IDomainObject Key Methods
        /// <summary>
        /// Builds the key on the first call and returns that same object afterwards; a key built
        /// while ItemId is 7 is still returned after ItemId is set to 8.
        /// </summary>
        public ItemRegisterKey GetKey()
        {
            if ( _registerKey != null )
            {
                return _registerKey;
            }

            _registerKey = new ItemRegisterKey(ItemId, Year, Month);

            return _registerKey;
        }
        #endregion  
      
        #region IDomainObject Members
         public override int Id
        {
            get { return RecordID; }
        }
        #endregion
        
        #region ISAPIItemRegister Members

        /// <summary>
        /// Returns a new ItemRegister produced by the protected copy constructor, typed as
        /// ISAPIItemRegister.
        /// </summary>
        public ISAPIItemRegister Clone()
        {
            return new ItemRegister(this);
        }
        /// <summary>
        /// The parameterless constructor runs first, so before Copy fills the clone from source it
        /// has no loaded item, no services and its own PropertyChanged subscription.
        /// </summary>
        protected ItemRegister(ItemRegister source) : this()
        {
            Copy(source);
        }

        /// <summary>
        /// Delegates the copying to CopyEntity, which decides which members are carried over.
        /// </summary>
        protected void Copy(ItemRegister itemRegister)
        {
            CopyEntity(itemRegister);
        }

        #endregion
    }
}
