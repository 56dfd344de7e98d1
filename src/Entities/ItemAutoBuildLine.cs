/*
 * Maps one row of the ItemAutoBuildLine table: a component inventoried item id, its quantity and
 * the built item id, plus the row key and a row-version counter. Each scalar setter raises
 * PropertyChanging and then PropertyChanged, and then asks an injected change-detection service to
 * run. The two navigation properties call the lazy loader when read. When written, they keep the
 * other side's ItemAutoBuildLine collection and the matching foreign key in step. Services are
 * attached through SetServices and dropped by ClearServices. CreateFromDynamic fills the backing
 * fields directly, so building a line that way raises no events and runs no change detection.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Context;
    
    /// <summary>
    /// There are no comments for ItemAutoBuildLine in the schema.
    /// </summary>
    [Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("ItemAutoBuildLine")]
    public class ItemAutoBuildLine : BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPIItemAutoBuildLine
    {
        /// <summary>
        /// One shared instance with an empty property name, so every PropertyChanging this class
        /// raises carries an empty name and listeners cannot tell which property is about to
        /// change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        private int _RecordID;
        /// <summary>
        /// The Timestamp attribute on ChangeCtr makes EF Core treat this value as a concurrency
        /// token that it compares when saving.
        /// </summary>
        private byte[] _ChangeCtr;
        private int _ComponentInventoriedItemId;
        private double _ComponentQuantity;
        private int _BuiltItemId;
        private InventoriedItem _InventoriedItem;
        private ItemAutoBuild _ItemAutoBuild;
        /// <summary>
        /// These service fields are not serialized, so a deserialized instance has none until
        /// SetServices attaches them again.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Every constructor reaches this through the parameterless one, so each instance
        /// subscribes its own OnPropertyChangedEvent handler to PropertyChanged.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += OnPropertyChangedEvent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemAutoBuildLine"/> class.
        /// </summary>
        public ItemAutoBuildLine()
            : base()
        {
            this._InventoriedItem = default(InventoriedItem);
            this._ItemAutoBuild = default(ItemAutoBuild);
            OnCreated();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemAutoBuildLine"/> class using
        /// dependency injection.
        /// </summary>
        /// <param name="lazyLoader">The ILazyLoader to use.</param>
        /// <param name="loadInvoker">The ILoadInvoker to use.</param>
        public ItemAutoBuildLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // Services passed here are kept, because SetServices fills only fields that are still
            // null.
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Gets or sets the RecordID
        /// </summary>
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                // Assigning the current value does nothing: no events fire and change detection
                // does not run.
                if (_RecordID != value)
                {
                    // The order is changing event, then assignment, then changed event, then
                    // change detection, so detection sees the value that has already been stored.
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ChangeCtr
        /// </summary>
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Timestamp]
        [System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // Arrays are compared by reference, so assigning a new array with identical bytes
                // still counts as a change and raises both events.
                if (_ChangeCtr != value)
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ComponentInventoriedItemId
        /// </summary>
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("ComponentInventoriedItemId")]
        public int ComponentInventoriedItemId
        {
            get { return _ComponentInventoriedItemId; }
            set
            {
                if (_ComponentInventoriedItemId != value)
                {
                    this.SendPropertyChanging();
                    this._ComponentInventoriedItemId = value;
                    this.SendPropertyChanged("ComponentInventoriedItemId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ComponentQuantity
        /// </summary>
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("ComponentQuantity")]
        public double ComponentQuantity
        {
            get { return _ComponentQuantity; }
            set
            {
                // Plain double comparison, so assigning NaN when the field already holds NaN
                // counts as a change each time, because NaN != NaN is true.
                if (_ComponentQuantity != value)
                {
                    this.SendPropertyChanging();
                    this._ComponentQuantity = value;
                    this.SendPropertyChanged("ComponentQuantity");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the BuiltItemId
        /// </summary>
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("BuiltItemId")]
        public int BuiltItemId
        {
            get { return _BuiltItemId; }
            set
            {
                if (_BuiltItemId != value)
                {
                    this.SendPropertyChanging();
                    this._BuiltItemId = value;
                    this.SendPropertyChanged("BuiltItemId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the InventoriedItem
        /// </summary>
        [MappedAttribute()]
        public InventoriedItem InventoriedItem
        {
            get
            {
                // Each read asks the lazy loader to load the navigation. It then passes the cached
                // field, which may be null, to the load invoker.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "InventoriedItem");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_InventoriedItem);
                }
                return _InventoriedItem;
            }
            set
            {
                InventoriedItem previousValue = this._InventoriedItem;
                // Casting to object forces a reference comparison, so any equality operator that
                // InventoriedItem defines is bypassed.
                if ((object)previousValue != (object)value)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        // The field is cleared before the line is removed from the old item's
                        // collection, so code reached from Remove already sees this line as
                        // detached.
                        this._InventoriedItem = null;
                        previousValue.ItemAutoBuildLine.Remove(this);
                    }
                    this._InventoriedItem = value;
                    if (value != null)
                    {
                        value.ItemAutoBuildLine.Add(this);
                        // The foreign key takes whatever RealId the item reports at this moment;
                        // for example, an item with RealId 42 gives ComponentInventoriedItemId 42.
                        // It is written through the backing field, so only the InventoriedItem
                        // change event fires, and later changes to that item's id are not copied
                        // here.
                        this._ComponentInventoriedItemId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the navigation also resets the foreign key to 0.
                        this._ComponentInventoriedItemId = 0;
                    }
                    this.SendPropertyChanged("InventoriedItem");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ItemAutoBuild
        /// </summary>
        [MappedAttribute()]
        public ItemAutoBuild ItemAutoBuild
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "ItemAutoBuild");
                }
                if (_LoadInvoker != null)
                {
                    // As with InventoriedItem, the invoker receives the cached value after the
                    // lazy loader has had its chance to fill it.
                    _LoadInvoker.Invoke(_ItemAutoBuild);
                }
                return _ItemAutoBuild;
            }
            set
            {
                ItemAutoBuild previousValue = this._ItemAutoBuild;
                if ((object)previousValue != (object)value)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._ItemAutoBuild = null;
                        previousValue.ItemAutoBuildLine.Remove(this);
                    }
                    this._ItemAutoBuild = value;
                    if (value != null)
                    {
                        value.ItemAutoBuildLine.Add(this);
                        // BuiltItemId follows the parent build's RealId in the same way that
                        // ComponentInventoriedItemId follows the component item.
                        this._BuiltItemId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Detaching from a build sets BuiltItemId to 0, again without a separate
                        // change event for that property.
                        this._BuiltItemId = 0;
                    }
                    this.SendPropertyChanged("ItemAutoBuild");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The event fired before any property is changed.
        /// </summary>
        [field:NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// The event fired after any property is changed.
        /// </summary>
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Allows other components to invoke the PropertyChanging event.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // Raises nothing when no handler is subscribed.
            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Allows other components to invoke the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that changed.</param>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                // A new args object is created per call, carrying the property name that each
                // setter passes.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Each factory is called only when its field is still null, so services that are already
        /// set, including those from the injecting constructor, are never replaced.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (this._LazyLoader == null) 
            {
                this._LazyLoader = lazyLoader();
            }
            if (this._LoadInvoker == null) 
            {
                this._LoadInvoker = loadInvoker();
            }
            if (this._ForceDetectChanges == null) 
            {
                this._ForceDetectChanges = forceDetectChanges();
            }
        }

        /// <summary>
        /// After this call, navigation getters stop loading and just return their cached fields,
        /// and setters no longer trigger change detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // Without an attached service, the setters still raise their events but change
            // detection is silently skipped.
            if (this._ForceDetectChanges != null) 
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }

        void IEntityServices.ResetEntityId()
        {
            // Writes the backing field directly, so resetting the key raises no events and
            // triggers no change detection.
            this._RecordID = 0;
        }

        int IEntityServices.RealId 
        {
            // The navigation setters read this value from the related entity to fill their foreign
            // keys.
            get { return this._RecordID; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemAutoBuildLine"/> class
        /// based on another <see cref="ItemAutoBuildLine"/>.
        /// </summary>
        /// <param name="source">The <see cref="ItemAutoBuildLine"/> instance to copy.</param>
        protected ItemAutoBuildLine(ItemAutoBuildLine source)
        : this() 
        {
            // Starts from the parameterless constructor, so the copy has no services and has its
            // own PropertyChanged subscription before CopyEntity runs.
            Copy(source);
        }

        /// <summary>
        /// Gets the id for this instance. This is used for things like logging.
        /// </summary>
        public override int Id 
        {
            // Reports the row key; a line that has not been saved or has been reset reports 0.
            get { return RecordID; }
        }

        /// <summary>
        /// Method to provide localised implementation of ICloneable
        /// </summary>
        /// <returns>A copy of this object</returns>
        public VALNEVIK.Huxley.Services.API.Entities.ISAPIItemAutoBuildLine Clone()
        {
            // The clone is built through the protected copy constructor and starts without
            // lazy-loading or change-detection services.
            return new ItemAutoBuildLine(this);
        }

        /// <summary>
        /// Helper method for cloning an instance of an Entity
        /// </summary>
        /// <returns>A copy of this object</returns>
        protected void Copy(ItemAutoBuildLine itemAutoBuildLine)
        {
            this.CopyEntity(itemAutoBuildLine);
        }

        #region DynamicComparer

        
        /// <summary>
        /// Reads columns by name from a dynamic row: RecordID2 and ChangeCtr2 carry the suffixed
        /// names, and the other fields use unsuffixed ones. Each value is converted at runtime, so
        /// a column missing from the row, or one that cannot convert to the field's type, fails
        /// only when this runs.
        /// </summary>
        public static   ItemAutoBuildLine CreateFromDynamic(dynamic itemAutoBuildDynamic, ItemAutoBuild itemABObj)
        {
            ItemAutoBuildLine itemAutoBuildLineEntity = new ItemAutoBuildLine();

            // A row whose RecordID2 is null yields null rather than a line, even though an entity
            // has already been allocated above.
            if ((itemAutoBuildDynamic.RecordID2 == null))
            {
                return null;
            }
            itemAutoBuildLineEntity._RecordID = itemAutoBuildDynamic.RecordID2;
            itemAutoBuildLineEntity._ChangeCtr = itemAutoBuildDynamic.ChangeCtr2;
            itemAutoBuildLineEntity._BuiltItemId = itemAutoBuildDynamic.BuiltItemId;
            itemAutoBuildLineEntity._ComponentInventoriedItemId = itemAutoBuildDynamic.ComponentInventoriedItemId;
            itemAutoBuildLineEntity._ComponentQuantity = itemAutoBuildDynamic.ComponentQuantity;

            // Only the field is set: the line is not added to the ItemAutoBuildLine collection of
            // itemABObj, and BuiltItemId keeps the value read from the row even if it differs from
            // that build's id.
            itemAutoBuildLineEntity._ItemAutoBuild = itemABObj;


            // The result has no services attached, so its navigation getters will not lazy load
            // until SetServices is called.
            return itemAutoBuildLineEntity;
        }
        #endregion

    }
}
