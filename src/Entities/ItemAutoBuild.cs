/*
 * Maps one ItemAutoBuild row: a built inventoried item key, a quantity built, a row version and a
 * set of ItemAutoBuildLine children. Each mapped setter raises PropertyChanging and
 * PropertyChanged, then asks the injected change-detection service to run. The InventoriedItem
 * setter keeps both sides of the relation in step and copies the related item's RealId into the
 * foreign key. The line set's attach and detach callbacks set or clear each line's back-reference.
 * CreateFromDynamic builds the entity and its lines from a list of dynamic rows, and Clone
 * deep-copies the lines through a shared clone context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using API = VALNEVIK.Huxley.API.Entities;

    [global::System.Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("ItemAutoBuild")]
    public class ItemAutoBuild : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices, ISAPIItemAutoBuild, API.IItemAutoBuild
    {
        private int _RecordID;
        /// <summary>
        /// Row version mapped with [Timestamp]; the setter compares arrays by reference, so
        /// assigning a new array with the same bytes still counts as a change.
        /// </summary>
        private byte[] _ChangeCtr;
        /// <summary>
        /// Foreign key to the built item; the InventoriedItem setter also writes it directly,
        /// without its own change events.
        /// </summary>
        private int _BuiltInventoriedItemId;
        private double _QuantityBuilt;
        private VALNEVIK.Huxley.BusinessLayer.Entities.InventoriedItem _InventoriedItem;
        private System.Collections.Generic.ICollection<ItemAutoBuildLine> _ItemAutoBuildLine;

        /// <summary>
        /// These three services are filled by the two-argument constructor or by SetServices and
        /// cleared by ClearServices; each use goes through ?., so a null service means no loading
        /// or no forced change detection.
        /// </summary>
        [System.NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [System.NonSerialized]
        protected VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

        [System.NonSerialized]
        protected VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Subscribes the entity to its own PropertyChanged event, so every SendPropertyChanged
        /// also reaches OnPropertyChangedEvent.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        public ItemAutoBuild()
           : base()
        {
            _InventoriedItem = null;
            // The set receives this entity as its services plus the attach and detach callbacks
            // below, which set or clear each line's ItemAutoBuild.
            _ItemAutoBuildLine = new VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<ItemAutoBuildLine>((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this, attach_ItemAutoBuildLine, detach_ItemAutoBuildLine);
            OnCreated();
        }

        /// <summary>
        /// Sets the loader and invoker but not _ForceDetectChanges, so setters force no change
        /// detection until SetServices supplies it.
        /// </summary>
        public ItemAutoBuild(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
          : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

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
                // Assigning the current value raises no events and forces no change detection.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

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
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("BuiltInventoriedItemId")]
        public int BuiltInventoriedItemId
        {
            get
            {
                return _BuiltInventoriedItemId;
            }
            set
            {
                if (_BuiltInventoriedItemId != value)
                {
                    SendPropertyChanging();
                    _BuiltInventoriedItemId = value;
                    SendPropertyChanged("BuiltInventoriedItemId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("QuantityBuilt")]
        public double QuantityBuilt
        {
            get
            {
                return _QuantityBuilt;
            }
            set
            {
                if (_QuantityBuilt != value)
                {
                    SendPropertyChanging();
                    _QuantityBuilt = value;
                    SendPropertyChanged("QuantityBuilt");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public VALNEVIK.Huxley.BusinessLayer.Entities.InventoriedItem InventoriedItem
        {
            get
            {
                // The lazy loader runs first so the field is populated before the load invoker
                // receives it.
                _LazyLoader?.Load(this, "InventoriedItem");
                _LoadInvoker?.Invoke(_InventoriedItem);
                return _InventoriedItem;
            }
            set
            {
                var previous = _InventoriedItem;
                if (!ReferenceEquals(previous, value))
                {
                    SendPropertyChanging();
                    if (previous != null)
                    {
                        // The field is cleared before the removal, so a callback from the other
                        // side that sets this property to null finds nothing to change and returns
                        // without recursing.
                        _InventoriedItem = null;
                        previous.ItemAutoBuild.Remove(this);
                    }

                    _InventoriedItem = value;
                    if (value != null)
                    {
                        value.ItemAutoBuild.Add(this);
                        // The key comes from the related item's RealId: an item whose RealId is 42
                        // sets _BuiltInventoriedItemId to 42.
                        _BuiltInventoriedItemId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Detaching the item resets the foreign key to 0.
                        _BuiltInventoriedItemId = default(int);
                    }
                    SendPropertyChanged("InventoriedItem");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public System.Collections.Generic.ICollection<ItemAutoBuildLine> ItemAutoBuildLine
        {
            get
            {
                _LazyLoader?.Load(this, "ItemAutoBuildLine");
                _LoadInvoker?.Invoke(_ItemAutoBuildLine);
                return _ItemAutoBuildLine;
            }
            set
            {
                // Replaces the whole collection without change events; only a NotifyingHashSet
                // gets services injected, and any other ICollection is stored as given.
                _ItemAutoBuildLine = value;
                (value as VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<ItemAutoBuildLine>)?.InjectEntityServices(this);
                ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Other entities read RealId when they fill their own foreign keys from this one; here it
        /// is RecordID.
        /// </summary>
        int VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
        {
            get { return RecordID; }
        }

        [field: System.NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every call passes one shared args object with an empty property name, so listeners are
        /// not told which property is about to change.
        /// </summary>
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
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Called by the line set on attach: this entity raises PropertyChanging, then the line's
        /// back-reference is pointed here.
        /// </summary>
        private void attach_ItemAutoBuildLine(ItemAutoBuildLine entity)
        {
            SendPropertyChanging();
            entity.ItemAutoBuild = this;
        }

        private void detach_ItemAutoBuildLine(ItemAutoBuildLine entity)
        {
            SendPropertyChanging();
            entity.ItemAutoBuild = null;
        }

        /// <summary>
        /// A factory is called only when its field is still null, so services already given through
        /// the constructor are kept.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null) _LazyLoader = lazyLoader();
            if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// Once cleared, property getters no longer lazy-load and setters no longer force change
        /// detection.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }

        /// <summary>
        /// Sets the key to 0 directly, raising no events and forcing no change detection.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
        {
            _RecordID = default(int);
        }

        #region Clone

        /// <summary>
        /// Calling this() first builds an empty line set with its callbacks, which Copy then fills;
        /// no lazy loader is set on the copy.
        /// </summary>
        protected ItemAutoBuild(ItemAutoBuild source)
        : this()
        {
            Copy(source);
        }

        #endregion //Clone

        #region ISAPIObject Members

        public void OnLoaded()
        {
        }

        #endregion

        #region IItemAutoBuild interface

        /// <summary>
        /// The API interface exposes the tracking collection, not the underlying hash set.
        /// </summary>
        IList<API.IItemAutoBuildLine> API.IItemAutoBuild.ItemAutoBuildLine
        {
            get { return TrackingItemAutoBuildLine; }
        }

        protected EntityTrackingCollection<API.IItemAutoBuildLine, ISAPIItemAutoBuildLine, ItemAutoBuildLine> _trackedItemAutoBuildLines;

        public EntityTrackingCollection<API.IItemAutoBuildLine, ISAPIItemAutoBuildLine, ItemAutoBuildLine> TrackingItemAutoBuildLine
        {
            get
            {
                // Built on first access from ItemAutoBuildLine, whose getter may lazy-load the
                // lines; later reads reuse the same instance.
                if (_trackedItemAutoBuildLines == null)
                {
                    _trackedItemAutoBuildLines =
                        new EntityTrackingCollection<API.IItemAutoBuildLine, ISAPIItemAutoBuildLine, ItemAutoBuildLine>(
                            ItemAutoBuildLine.Cast<API.IItemAutoBuildLine>());
                }

                return _trackedItemAutoBuildLines;
            }
        }

        public override int Id
        {
            get { return RecordID; }
        }

        public ISAPIItemAutoBuild Clone()
        {
            return new ItemAutoBuild(this);
        }

        /// <summary>
        /// Base entity values are copied first; the source's tracking collection is then cloned,
        /// and each source line is resolved through that same context before it is added to this
        /// copy's line set.
        /// </summary>
        protected void Copy(ItemAutoBuild itemAutoBuild)
        {
            CopyEntity(itemAutoBuild);

            using (var context = itemAutoBuild.TrackingItemAutoBuildLine.NewCloneContext())
            {
                _trackedItemAutoBuildLines = itemAutoBuild.TrackingItemAutoBuildLine.Clone(context);

                foreach (var itemAutoBuildLine in itemAutoBuild.ItemAutoBuildLine)
                {
                    // Because the copy has no lazy loader, reading this.ItemAutoBuildLine here
                    // loads nothing and returns the set built by the constructor.
                    this.ItemAutoBuildLine.Add((ItemAutoBuildLine)(object)context.Resolve(itemAutoBuildLine));
                }
            }
        }

        #endregion

        #region API Helper methods

        /// <summary>
        /// A null or empty row list returns null. Header values come from row 0 only, and every row
        /// is passed to the line factory, which may return null for rows that give no line. For
        /// example, three rows yield one entity with up to three lines. Fields are assigned
        /// directly, so no events or change detection occur.
        /// </summary>
        public static ItemAutoBuild CreateFromDynamic(dynamic itemAutoBuildDynamic, InventoriedItem itemObj)
        {
            if ((itemAutoBuildDynamic == null))
            {
                return null;
            }
            if ((itemAutoBuildDynamic.Count == 0))
            {
                return null;
            }
            dynamic itemZero = itemAutoBuildDynamic[0];
            var item = new ItemAutoBuild
            {
                _BuiltInventoriedItemId = itemZero.BuiltInventoriedItemId,
                _ChangeCtr = itemZero.ChangeCtr
,
                _QuantityBuilt = itemZero.QuantityBuilt
,
                _RecordID = itemZero.RecordID
            };
            // Unlike the constructor's set, this one is created without the entity or the attach
            // and detach callbacks.
            var itemAutoBuildLineHashSet = new NotifyingHashSet<ItemAutoBuildLine>();
            foreach (var itemAutoBuildLineDynamic in itemAutoBuildDynamic)
            {
                var itemAutoBuildLine = VALNEVIK.Huxley.BusinessLayer.Entities.ItemAutoBuildLine.CreateFromDynamic(itemAutoBuildLineDynamic, item);
                if ((itemAutoBuildLine != null))
                {
                    itemAutoBuildLineHashSet.Add(itemAutoBuildLine);
                }
            }
            item._ItemAutoBuildLine = itemAutoBuildLineHashSet;
            // Only the field is assigned: itemObj's ItemAutoBuild collection is not updated, and
            // the foreign key keeps the value read from row 0.
            item._InventoriedItem = itemObj;
            return item;
        }

        #endregion
    }
}
