/*
 * Keeps a settlement event for a purchase return, with an optional link to a purchase event and a
 * set of lines whose local and foreign amounts it totals. The lines live in two places: a mapped
 * notifying set, whose callbacks set or clear each line's back-reference, and a tracking
 * collection built lazily from that set, which records added and removed lines and is what `Lines`
 * exposes. The persistence hooks move tracked lines into the mapped set and cache the totals
 * before insert, refuse updates that add or remove lines, and gather lines for attach and delete.
 * `PrepareForInsert`, `GetListForAttach` and `GetChangeListForDelete` read the tracking field
 * directly, so `Lines` or `Copy` must have created it first.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.DataAccessLayer.Utilities;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using System.ComponentModel.DataAnnotations.Schema;

    [System.Serializable]
    public class SettlePurchaseReturnEvent : BaseTransferEvent, ISAPISettlePurchaseReturnEvent, ISettlePurchaseReturnEvent, ICloneable<ISAPISettlePurchaseReturnEvent>, ILineCollection<ISettlePurchaseReturnEventLineBase, ISAPISettlePurchaseReturnEventLineBase, SettlePurchaseReturnEventLineBase>, ILineCollection
    {
        #region Constructors and Destructors

        /// <summary>
        /// Type id of this event kind; the constructor stores the same value 16 in `_Type`.
        /// </summary>
        [NonSerialized]
        public static int SettlePurchaseReturnEvent_TypeId = 16;

        [NonSerialized]
        private PurchaseEvent _PurchaseEvent;

        private int? _PurchaseEventId;

        private ICollection<SettlePurchaseReturnEventLineBase> _BusinessEventLine;

        /// <summary>
        /// Tracking view over the lines, null until `TrackingLines` builds it or `Copy` clones one
        /// in.
        /// </summary>
        private EntityTrackingCollection<
            ISettlePurchaseReturnEventLineBase,
            ISAPISettlePurchaseReturnEventLineBase,
            SettlePurchaseReturnEventLineBase> _lines;

        private void OnCreated()
        {
            // Runs once from the parameterless constructor, so every instance has the
            // property-change handler attached.
            PropertyChanged += OnPropertyChangedEvent;
        }

        public SettlePurchaseReturnEvent()
        {
            _PurchaseEvent = null;
            // The set is given this event as owner plus two callbacks, which set or clear a line's
            // `BusinessEvent` back-reference.
            _BusinessEventLine = new NotifyingHashSet<SettlePurchaseReturnEventLineBase>(
                this,
                InitializeCollection_BusinessEventLine,
                cleanupCollection_BusinessEventLine
            );
            _Type = 16;
            OnCreated();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the line set, type and handler exist
        /// before the loaders are stored.
        /// </summary>
        public SettlePurchaseReturnEvent(
            ILazyLoader lazyLoader,
            ILoadInvoker loadInvoker
        ) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        #endregion

        #region Properties

        [Mapped]
        [Column("PurchaseEventId")]
        public Nullable<int> PurchaseEventId
        {
            get
            {
                return this._PurchaseEventId;
            }

            set
            {
                // Notifications and change detection fire only when the id really changes;
                // assigning the same value does nothing.
                if ((this._PurchaseEventId != value))
                {
                    this.SendPropertyChanging();
                    this._PurchaseEventId = value;
                    this.SendPropertyChanged("PurchaseEventId");
                    this.ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Private navigation to the purchase event; its setter keeps `_PurchaseEventId` in step by
        /// writing the field directly, so no separate "PurchaseEventId" notification is raised.
        /// </summary>
        [Mapped]
        private PurchaseEvent PurchaseEvent
        {
            get
            {
                // The lazy loader fills the field first, then the load invoker sees the loaded
                // value, and only then is it returned.
                if (_LazyLoader != null) _LazyLoader.Load(this, "PurchaseEvent");
                if ((_LoadInvoker != null)) _LoadInvoker.Invoke(this._PurchaseEvent);
                return this._PurchaseEvent;
            }

            set
            {
                if ((this._PurchaseEvent != value))
                {

                    this.SendPropertyChanging();
                    this._PurchaseEvent = value;
                    this.SendPropertyChanged("PurchaseEvent");
                    if ((value == null))
                        this._PurchaseEventId = (new Nullable<int>());
                    else
                        this._PurchaseEventId = ((IEntityServices)value).RealId;
                    this.ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public ICollection<SettlePurchaseReturnEventLineBase> BusinessEventLine
        {
            get
            {
                if (_LazyLoader != null) _LazyLoader.Load(this, "BusinessEventLine");
                if ((_LoadInvoker != null)) _LoadInvoker.Invoke(this._BusinessEventLine);
                return this._BusinessEventLine;
            }

            set
            {
                // No equality check: every assignment replaces the set and forces change
                // detection; only a `NotifyingHashSet` gets this event injected as its owner,
                // other collections are stored as they are.
                this._BusinessEventLine = value;
                var entityCollection = value as NotifyingHashSet<SettlePurchaseReturnEventLineBase>;
                if (entityCollection != null)
                    entityCollection.InjectEntityServices(this);
                this.ForceDetectChanges();
            }
        }

        private void InitializeCollection_BusinessEventLine(SettlePurchaseReturnEventLineBase entity)
        {
            this.SendPropertyChanging();
            // The line's `BusinessEvent` setter does the linking work: it adds the line to this
            // set and copies this event's `RealId` into the line's `ParentBusinessEventId`.
            entity.BusinessEvent = this;
        }

        private void cleanupCollection_BusinessEventLine(SettlePurchaseReturnEventLineBase entity)
        {
            this.SendPropertyChanging();
            entity.BusinessEvent = null;
        }

        #endregion

        #region Copy

        protected SettlePurchaseReturnEvent(SettlePurchaseReturnEvent source) : this()
        {
            // `this()` runs first, so the copy gets its own empty line set before `Copy` fills in
            // the rest.
            this.Copy(source);
        }

        protected void Copy(SettlePurchaseReturnEvent other)
        {
            base.Copy(other);
            // Cloning the source's `TrackingLines` builds the source's tracking collection if it
            // had none; the copy's mapped line set stays empty until insert or update moves lines
            // into it.
            _lines = other.TrackingLines.Clone();
        }

        private EntityTrackingCollection<
            ISettlePurchaseReturnEventLineBase,
            ISAPISettlePurchaseReturnEventLineBase,
            SettlePurchaseReturnEventLineBase> TrackingLines
        {
            get
            {
                if (Equals(_lines, null))
                {
                    // Built from the current mapped set, which the `BusinessEventLine` getter may
                    // lazy-load first; each line is cast to the interface type.
                    _lines  = new EntityTrackingCollection<
                                ISettlePurchaseReturnEventLineBase,
                                ISAPISettlePurchaseReturnEventLineBase,
                                SettlePurchaseReturnEventLineBase>(BusinessEventLine.Cast<ISettlePurchaseReturnEventLineBase>());
                }
                return _lines;
            }

        }

        /// <summary>
        /// First read creates the tracking collection, which the persistence hooks below then rely
        /// on.
        /// </summary>
        public IList<ISettlePurchaseReturnEventLineBase> Lines { get { return TrackingLines; } }

        #endregion

        #region Clone

        public ISAPISettlePurchaseReturnEvent Clone()
        {
            return new SettlePurchaseReturnEvent(this);
        }

        #endregion

        #region Add and Remove Methods

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            
            // Every tracked line is pushed into the mapped set and prepared, so lines added only
            // through `Lines` get persisted with the event.
            foreach (ISettlePurchaseReturnEventLineBase l in _lines)
            {

                this.BusinessEventLine.Add((SettlePurchaseReturnEventLineBase)l);
                ((IPersistable)l).PrepareForInsert();
            }
            
            // Need to set cached amounts
            CachedAmount = GetAmount();
            // Totals are cached after the loop so they reflect every tracked line; e.g. lines of
            // 100 and -30 cache 70.
            CachedAmountForeign = GetAmountForeign();
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var childrenForAttach = new List<IPersistable>();
            // Only lines that already exist in storage are attached; new lines are excluded, and
            // lines removed from `Lines` are added back so their removal can be tracked.
            childrenForAttach.AddRange(Lines.Where(l => !((IBusinessObject)l).IsNew).Cast<IPersistable>());
            childrenForAttach.AddRange(_lines.Removed.Cast<IPersistable>());
            var grandchildrenForAttach = new List<IPersistable>();
            foreach (IPersistable l in childrenForAttach)
            {
                // The children themselves are not added, only what each returns from its own
                // `GetListForAttach`, appended after the base list.
                grandchildrenForAttach.AddRange(l.GetListForAttach());
            }
            return base.GetListForAttach().Concat(grandchildrenForAttach);
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var adds = new List<IPersistable>();
            var deletes = new List<IPersistable>();
            // Deleting the event deletes its stored lines, both current and removed ones; lines
            // still marked new are skipped because they have no stored row, and nothing is added.
            deletes.AddRange(_lines.Where(l => !((IBusinessObject)l).IsNew).Cast<IPersistable>());
            deletes.AddRange(_lines.Removed.Where(l => !((IBusinessObject)l).IsNew).Cast<IPersistable>());
            return new ChangeList<IPersistable>(adds, deletes).MergeWith(base.GetChangeListForDelete());
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            // Only edits to existing lines are allowed on update; any line added to or removed
            // from `Lines` throws before any line is touched.
            if (TrackingLines.Removed.Any() || TrackingLines.Added.Any())
                throw new InvalidOperationException("Refund Event cannot be updated in this way.");

            foreach (ISettlePurchaseReturnEventLineBase l in Lines)
            {
                // Each current line is put back into the mapped set and prepared for update in
                // turn.
                BusinessEventLine.Add((SettlePurchaseReturnEventLineBase)l);
                (l as IPersistable).PrepareForUpdate();
            }
        }

        #endregion

        #region Other methods

        public void Reverse()
        {
            // Each line negates its own amounts, so the event's totals flip sign too.
            foreach (ISAPISettlePurchaseReturnEventLineBase l in Lines)
            {
                l.Reverse();
            }
        }

        protected override decimal GetAmount()
        {
            // Sums each line's local-currency value, e.g. 100 and -30 give 70.
            return Lines.Sum(l => l.Amount.ValueInLocalCurrency);
        }

        protected override decimal GetAmountForeign()
        {
            // A line with no foreign amount counts as zero: 50 and null give 50.
            return Lines.Sum(l => l.AmountForeign ?? 0);
        }

        #endregion

        #region ILineCollection<ISettlePurchaseReturnEventLineBase, ISAPISettlePurchaseReturnEventLineBase, SettlePurchaseReturnEventLineBase> Members

        IEntityTrackingCollection ILineCollection.Lines
        {
            // The non-generic view forwards to the generic one below, which returns the field
            // without building it.
            get { return ((ILineCollection<ISettlePurchaseReturnEventLineBase, ISAPISettlePurchaseReturnEventLineBase, SettlePurchaseReturnEventLineBase>)this).Lines; }
        }

        EntityTrackingCollection<ISettlePurchaseReturnEventLineBase, ISAPISettlePurchaseReturnEventLineBase, SettlePurchaseReturnEventLineBase> ILineCollection<ISettlePurchaseReturnEventLineBase, ISAPISettlePurchaseReturnEventLineBase, SettlePurchaseReturnEventLineBase>.Lines
        {
            get { return _lines; }
        }

        #endregion

        public bool IsForeignPayment
        {
            get
            {
                // True only when a currency code with visible text is set; null, "" or spaces give
                // false.
                return !string.IsNullOrWhiteSpace(this.ForeignCurrencyCode);
            }
        }

        public int? TransactionEventId
        {
            get
            {
                // Same value as `PurchaseEventId`, exposed under a second name.
                return this.PurchaseEventId;
            }
        }
        
    }
}
