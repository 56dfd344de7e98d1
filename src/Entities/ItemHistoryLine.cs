/*
 * An Entity Framework Core entity for the ItemHistoryLine table, holding bought and sold units,
 * purchase and sold amounts and cost of sales for one item in one history period and year. Each
 * mapped setter acts only on a real change: it raises PropertyChanging, stores the field, raises
 * PropertyChanged, then asks the injected IForceDetectChanges service to detect changes. The three
 * decimal amounts are range-checked against SQL precision 19, scale 6 before anything is stored.
 * The Item navigation keeps the Item's ItemHistoryLine collection and the ItemId key in step, and
 * its getter triggers loading through services given by the constructor or by SetServices.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Utilities.Context;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API.Core;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.SqlTypes;
    
    
    [Serializable()]
    [Table("ItemHistoryLine")]
    public class ItemHistoryLine : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, ICloneable<ISAPIItemHistoryLine>, ISAPIItemHistoryLine
    {
        /// <summary>
        /// One shared instance with an empty property name is passed on every PropertyChanging, so
        /// listeners learn that something is changing but not which property.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
        private int _RecordID;
        /// <summary>
        /// Concurrency token; the setter compares arrays by reference, so assigning a new array
        /// with the same bytes still counts as a change and raises both events.
        /// </summary>
        private byte[] _ChangeCtr;
        private Nullable<double> _BoughtUnits;
        private Nullable<double> _SoldUnits;
        private Nullable<decimal> _PurchaseAmount;
        private Nullable<decimal> _SoldAmount;
        private int _HistoryPeriod;
        private int _HistoryYear;
        private int _ItemId;
        private Nullable<decimal> _CostOfSales;
        private Item _Item;
        [field: System.NonSerialized()]
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        [field: System.NonSerialized()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The three services are not serialized and start null; every use checks for null, so a
        /// line without services simply skips lazy loading and change detection.
        /// </summary>
        [System.NonSerialized()]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [System.NonSerialized()]
        protected VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
        [System.NonSerialized()]
        protected VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;
        
        /// <summary>
        /// Subscribes the instance's own OnPropertyChangedEvent handler, so every PropertyChanged
        /// this entity raises also reaches that handler.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChangedEvent);
        }
        
        /// <summary>
        /// With this constructor no services are set, so the Item getter loads nothing and
        /// ForceDetectChanges does nothing until SetServices is called.
        /// </summary>
        public ItemHistoryLine()
        {
            this._Item = null;
            OnCreated();
        }
        
        /// <summary>
        /// Chains to the default constructor so the PropertyChanged subscription still happens;
        /// _ForceDetectChanges stays null here and is filled only by SetServices.
        /// </summary>
        public ItemHistoryLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : 
                this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Key()]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return this._RecordID;
            }
            set
            {
                // An unchanged value returns at once, with no events and no change detection.
                if ((this._RecordID != value))
                {
                    // PropertyChanging is raised before the field is written, so listeners still
                    // see the old value, and PropertyChanged follows the write.
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Timestamp()]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return this._ChangeCtr;
            }
            set
            {
                if ((this._ChangeCtr != value))
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [Column("BoughtUnits")]
        public Nullable<double> BoughtUnits
        {
            get
            {
                return this._BoughtUnits;
            }
            set
            {
                if ((this._BoughtUnits != value))
                {
                    this.SendPropertyChanging();
                    this._BoughtUnits = value;
                    this.SendPropertyChanged("BoughtUnits");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [Column("SoldUnits")]
        public Nullable<double> SoldUnits
        {
            get
            {
                return this._SoldUnits;
            }
            set
            {
                if ((this._SoldUnits != value))
                {
                    this.SendPropertyChanging();
                    this._SoldUnits = value;
                    this.SendPropertyChanged("SoldUnits");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [Column("PurchaseAmount")]
        public Nullable<decimal> PurchaseAmount
        {
            get
            {
                return this._PurchaseAmount;
            }
            set
            {
                if ((this._PurchaseAmount != value))
                {
                    // The range check runs before SendPropertyChanging, so a rejected value raises
                    // no events and leaves the field as it was; null skips the check.
                    if ((value.HasValue))
                    {
                        try
                        {
                            // The converted result is discarded and the original value is stored,
                            // so this call serves only as a range check. Precision 19 with scale 6
                            // leaves 13 digits before the decimal point: 9999999999999.5 passes,
                            // while 10000000000000 does not fit and throws.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception exception)
                        {
                            // Whatever SqlDecimal throws is wrapped, so callers see a single data
                            // exception type with the numeric-overflow code and the original as
                            // inner exception.
                            throw new HuxleyDataException(ExceptionCodes.LLBLGenProEntityNumericOverflow, exception);
                        }
                    }
                    this.SendPropertyChanging();
                    this._PurchaseAmount = value;
                    this.SendPropertyChanged("PurchaseAmount");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [Column("SoldAmount")]
        public Nullable<decimal> SoldAmount
        {
            get
            {
                return this._SoldAmount;
            }
            set
            {
                if ((this._SoldAmount != value))
                {
                    // Same precision 19, scale 6 check as PurchaseAmount, again before any event
                    // is raised.
                    if ((value.HasValue))
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception exception)
                        {
                            throw new HuxleyDataException(ExceptionCodes.LLBLGenProEntityNumericOverflow, exception);
                        }
                    }
                    this.SendPropertyChanging();
                    this._SoldAmount = value;
                    this.SendPropertyChanged("SoldAmount");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [Column("HistoryPeriod")]
        public int HistoryPeriod
        {
            get
            {
                return this._HistoryPeriod;
            }
            set
            {
                // Period and year are stored as given; no range is checked here.
                if ((this._HistoryPeriod != value))
                {
                    this.SendPropertyChanging();
                    this._HistoryPeriod = value;
                    this.SendPropertyChanged("HistoryPeriod");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [Column("HistoryYear")]
        public int HistoryYear
        {
            get
            {
                return this._HistoryYear;
            }
            set
            {
                if ((this._HistoryYear != value))
                {
                    this.SendPropertyChanging();
                    this._HistoryYear = value;
                    this.SendPropertyChanged("HistoryYear");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [Column("ItemId")]
        public int ItemId
        {
            get
            {
                return this._ItemId;
            }
            set
            {
                // Setting the key directly leaves _Item untouched, so the navigation and ItemId
                // can point at different items until one of them is set again.
                if ((this._ItemId != value))
                {
                    this.SendPropertyChanging();
                    this._ItemId = value;
                    this.SendPropertyChanged("ItemId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [Column("CostOfSales")]
        public Nullable<decimal> CostOfSales
        {
            get
            {
                return this._CostOfSales;
            }
            set
            {
                if ((this._CostOfSales != value))
                {
                    if ((value.HasValue))
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception exception)
                        {
                            throw new HuxleyDataException(ExceptionCodes.LLBLGenProEntityNumericOverflow, exception);
                        }
                    }
                    this.SendPropertyChanging();
                    this._CostOfSales = value;
                    this.SendPropertyChanged("CostOfSales");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        public Item Item
        {
            get
            {
                // Every read asks the lazy loader to load the Item navigation and then hands the
                // current _Item to the load invoker, which may receive null.
                if ((this._LazyLoader != null))
                {
                    this._LazyLoader.Load(this, "Item");
                }
                if ((this._LoadInvoker != null))
                {
                    this._LoadInvoker.Invoke(this._Item);
                }
                return this._Item;
            }
            set
            {
                Item previousValue = this._Item;
                // Only a different instance counts as a change; assigning the same Item object
                // again does nothing.
                if ((object.ReferenceEquals(previousValue, value) == false))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The back reference is cleared before this line is removed from the old
                        // Item's collection, so during removal this line no longer points to that
                        // Item.
                        this._Item = null;
                        previousValue.ItemHistoryLine.Remove(this);
                    }
                    this._Item = value;
                    if ((value != null))
                    {
                        value.ItemHistoryLine.Add(this);
                        // The key is written to the field directly, so no ItemId events are
                        // raised; it takes the new Item's RealId.
                        this._ItemId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        // Clearing the navigation also sets the key to 0.
                        this._ItemId = 0;
                    }
                    this.SendPropertyChanged("Item");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Reads the field rather than the RecordID property.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return this._RecordID;
            }
        }
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Only services that are still null are filled, and each factory is invoked only in that
        /// case, so services passed to the constructor are kept.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, Func<VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
        {
            if ((this._LazyLoader == null))
            {
                this._LazyLoader = lazyLoader();
            }
            if ((this._LoadInvoker == null))
            {
                this._LoadInvoker = loadInvoker();
            }
            if ((this._ForceDetectChanges == null))
            {
                this._ForceDetectChanges = forceDetectChanges();
            }
        }
        
        /// <summary>
        /// After this, the Item getter stops loading and ForceDetectChanges becomes a no-op until
        /// SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }
        
        void IEntityServices.ForceDetectChanges()
        {
            if ((this._ForceDetectChanges != null))
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }
        
        /// <summary>
        /// Sets the key to 0 through the field, so no events are raised and no change detection is
        /// requested.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            this._RecordID = 0;
        }
        
        /// <summary>
        /// this() runs first, so the copy is subscribed to its own PropertyChanged before
        /// CopyEntity fills it; this constructor sets no services.
        /// </summary>
        protected ItemHistoryLine(ItemHistoryLine source) : 
                this()
        {
            this.Copy(source);
        }
        
        /// <summary>
        /// Returns the same key as RecordID and RealId.
        /// </summary>
        public override int Id
        {
            get
            {
                return this.RecordID;
			}
        }

        /// <summary>
        /// Builds the copy through the protected copy constructor, so the clone starts with no
        /// services of its own.
        /// </summary>
        public ISAPIItemHistoryLine Clone()
        {
            return new ItemHistoryLine(this);
        }

        protected void Copy(ItemHistoryLine itemHistoryLine)
        {
            this.CopyEntity(itemHistoryLine);
        }

        /// <summary>
        /// Fills the private fields straight from the dynamic object, bypassing the setters: no
        /// events, no precision check and no change detection, and the Item navigation stays null
        /// while ItemId comes from the source. Each member is bound at run time, so a missing
        /// member or an incompatible type throws during binding.
        /// </summary>
        public static ItemHistoryLine CreateFromDynamic(dynamic itemHistoryLineDynamic, Item item)
        {
            // A null source yields null rather than an empty entity.
            if (itemHistoryLineDynamic == null)
            {
                return null;
            }

            ItemHistoryLine itemHistoryLine = new ItemHistoryLine();
            itemHistoryLine._BoughtUnits = itemHistoryLineDynamic.BoughtUnits;
            itemHistoryLine._ChangeCtr = itemHistoryLineDynamic.ChangeCtr;
            itemHistoryLine._CostOfSales = itemHistoryLineDynamic.CostOfSales;
            itemHistoryLine._HistoryPeriod = itemHistoryLineDynamic.HistoryPeriod;
            itemHistoryLine._HistoryYear = itemHistoryLineDynamic.HistoryYear;
            itemHistoryLine._ItemId = itemHistoryLineDynamic.ItemId;
            itemHistoryLine._PurchaseAmount = itemHistoryLineDynamic.PurchaseAmount;
            itemHistoryLine._RecordID = itemHistoryLineDynamic.RecordID;
            itemHistoryLine._SoldAmount = itemHistoryLineDynamic.SoldAmount;
            itemHistoryLine._SoldUnits = itemHistoryLineDynamic.SoldUnits;
            return itemHistoryLine;
        }

    }
}
