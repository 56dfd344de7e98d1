/*
 * Models one line of a cash receipt event as a stored entity, and keeps its owning event, the
 * parent id, the amount and an attached tax transaction in step. Setting BusinessEvent moves the
 * line between the events' BusinessEventLine collections and copies the event's RealId into
 * ParentBusinessEventId, then raises change notifications and forces change detection. A
 * TaxTransactionFacet handles the tax side, and the insert, update, attach and delete steps call
 * it after the base class. Explicit interface members route several interfaces onto the same
 * Amount, AccountId and TaxTransaction. The amount wrapper and the facet delegates are rebuilt
 * after deserialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// CashReceiptEventLineBase entity type
    /// </summary>
    [Serializable]
    public partial class CashReceiptEventLineBase
        : BusinessEventLine,
          ILine<CashReceiptEvent>,
          ICloneable<CashReceiptEventLineBase>,
          ISAPICashReceiptEventLineBase,
          ITransferEventLine,
          ITaxableLine,
          IFinanceLine,
          IDescriptionLine,
          IAmountsLine
    {
        #region Fields
        /// <summary>
        /// Foreign key to the owning cash receipt event. The BusinessEvent setter, Copy and
        /// CreateFromDynamic write this field directly, so they raise none of the notifications
        /// from its own setter.
        /// </summary>
        private int? _ParentBusinessEventId;

        private CashReceiptEvent _BusinessEvent;
        /// <summary>
        /// Kept apart from _BusinessEvent: Parent reads and writes only this field, and it does not
        /// touch the event's line collection or the parent id.
        /// </summary>
        private CashReceiptEvent _parent;
        /// <summary>
        /// Holds this line's tax transaction, set either by CreateTrackedTaxTransaction or by Copy.
        /// The persistence methods below and the TaxTransaction setter expect it to be set before
        /// they run.
        /// </summary>
        private TaxTransactionFacet<CashReceiptEvent> _taxTransactionFacet;
        /// <summary>
        /// Wrapper over Amount, built on first use. It is not serialized, so OnDeserialized
        /// rebuilds it.
        /// </summary>
        [NonSerialized] private IMutableAmount _amount;
        #endregion

        /// <summary>
        /// Runs last in the parameterless constructor, so every new line starts with an amount of
        /// zero, including lines built by the loader and by the copy constructor.
        /// </summary>
        private void OnCreated()
        {
            Amount = 0m;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CashReceiptEventLineBase" /> class.
        /// </summary>
        public CashReceiptEventLineBase()
            : base()
        {
            _BusinessEvent = null;
            // Default type code for this class. Derived lines such as the rounding line overwrite
            // it in their own constructors, which run after this one.
            _Type = 3;
            OnCreated();
        }

        /// <summary>
        /// Constructor for Entity Framework Core lazy loading. It chains to the parameterless
        /// constructor, so the type code and the zero amount are set before the loader and the load
        /// invoker are stored.
        /// </summary>
        public CashReceiptEventLineBase(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        // ReSharper disable AnnotationNotChainable
        /// <summary>
        /// ParentBusinessEventId property
        /// </summary>
        [Mapped]
        [Column("ParentBusinessEventId")]
        public int? ParentBusinessEventId
        {
            get { return _ParentBusinessEventId; }
            set
            {
                // Equal values return early, so assigning the same id again raises no change
                // events and forces no change detection.
                if (_ParentBusinessEventId != value)
                {
                    SendPropertyChanging();
                    _ParentBusinessEventId = value;
                    SendPropertyChanged("ParentBusinessEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// BusinessEvent property
        /// </summary>
        [Mapped]
        public CashReceiptEvent BusinessEvent
        {
            get
            {
                // When present, the lazy loader fills _BusinessEvent on first access and the load
                // invoker then receives the loaded event. When either is absent, that step is
                // skipped and the field is returned as it is.
                _LazyLoader?.Load(this, "BusinessEvent");

                _LoadInvoker?.Invoke(_BusinessEvent);

                return _BusinessEvent;
            }
            set
            {
                var old_businessevent = _BusinessEvent;
                if (old_businessevent != value)
                {
                    SendPropertyChanging();
                    if (old_businessevent != null)
                    {
                        // The field is cleared before the old event's collection removes this
                        // line, so during that removal the line no longer points at the old event.
                        // For example, moving a line from event A to event B removes it from A's
                        // BusinessEventLine, adds it to B's, and sets the parent id to B's RealId.
                        _BusinessEvent = null;
                        old_businessevent.BusinessEventLine.Remove(this);
                    }
                    _BusinessEvent = value;
                    if (value != null)
                    {
                        value.BusinessEventLine.Add(this);
                        // Only the foreign key field is set here, so ParentBusinessEventId raises
                        // no change event of its own. The single BusinessEvent notification below
                        // covers both changes.
                        _ParentBusinessEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Detaching from an event clears the foreign key as well.
                        _ParentBusinessEventId = null;
                    }
                    SendPropertyChanged("BusinessEvent");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        // ReSharper restore AnnotationNotChainable


        #region Copy constructor

        [NonSerialized] public static IEnumerable<int> CashReceiptEventLineBase_TypeIds = new List<int>
        {
            3, 5, 6,
            23, 35, 36,
            48, 49, 50,
            51, 52, 53,
            54, 55, 56,
            65, 68, 78
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="CashReceiptEventLineBase" /> class.
        /// </summary>
        /// <param name="other">The other instance.</param>
        protected CashReceiptEventLineBase(CashReceiptEventLineBase other)
            : this()
        {
            // this() runs first, so the type code and the zero amount are set before Copy takes
            // values from the source line.
            Copy(other);
        }

        /// <summary>
        /// Copies the specified instance.
        /// </summary>
        /// <param name="other">The other instance.</param>
        protected void Copy(CashReceiptEventLineBase other)
        {
            // The new facet is built from the source's facet but bound to this line's
            // TaxTransaction, so its getter and setter act on the copy and not on the source.
            _taxTransactionFacet = new TaxTransactionFacet<CashReceiptEvent>(
                other._taxTransactionFacet,
                this,
                () => this.TaxTransaction,
                tt => this.TaxTransaction = tt);

            CopyEntity(other);
        }

        /// <summary>
        /// Copies the specified other.
        /// </summary>
        /// <param name="other">The other.</param>
        protected override void Copy(BusinessEventLine other)
        {
            // Copies the parent id field so a cloned line keeps the same event id. The base copy
            // handles the remaining fields.
            _ParentBusinessEventId = ((CashReceiptEventLineBase) other).ParentBusinessEventId;
            base.Copy(other);
        }

        #endregion

        #region ICashReceiptEventLineBase Members

        ITaxTransaction ICashReceiptEventLineBase.TaxTransaction
        {
            // Returns null while no facet exists, whereas the setter needs the facet to be
            // present.
            get { return _taxTransactionFacet?.TaxTransaction.Value; }
            set { _taxTransactionFacet.TaxTransaction.Value = value; }
        }

        /// <summary>
        /// Built once on first use and then reused, so every caller sees the same wrapper over
        /// Amount.
        /// </summary>
        IMutableAmount ICashReceiptEventLineBase.Amount
        {
            get
            {
                if (_amount == null)
                {
                    InitializeAmount();
                }
                return _amount;
            }
        }

        private void InitializeAmount()
        {
            // The wrapper holds no value of its own: it reads Amount.Value and writes Amount back
            // through these delegates. Reading it while Amount is null throws, as Nullable.Value
            // does.
            _amount = new MutableAmount(
                () => Amount.Value,
                v => Amount = v);
        }

        /// <summary>
        /// Neither the amount wrapper nor the facet's TaxTransaction getter and setter are set up
        /// by deserialization. Both are supplied again here, so a deserialized line behaves like a
        /// newly built one.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            InitializeAmount();
            _taxTransactionFacet.InjectFuncDelegates(
                () => TaxTransaction,
                tt => TaxTransaction = tt);
        }

        int? ICashReceiptEventLineBase.AccountId
        {
            get { return AccountId; }
            set { AccountId = value; }
        }

        #endregion

        #region IAmountLine Members

        /// <summary>
        /// Returns the same wrapper as ICashReceiptEventLineBase.Amount.
        /// </summary>
        IMutableAmount IAmountsLine.Amount => ((ICashReceiptEventLineBase) this).Amount;

        #endregion

        #region ITaxableLine

        /// <summary>
        /// Forwards to ICashReceiptEventLineBase.TaxTransaction, so both interfaces read and write
        /// the facet's transaction.
        /// </summary>
        ITaxTransaction ITaxableLine.TaxTransaction
        {
            get { return ((ICashReceiptEventLineBase)this).TaxTransaction; }
            set { ((ICashReceiptEventLineBase)this).TaxTransaction = value; }
        }

        #endregion

        #region IFinanceLine

        /// <summary>
        /// Forwards to ICashReceiptEventLineBase.AccountId, which in turn uses the class's
        /// AccountId.
        /// </summary>
        int? IFinanceLine.AccountId
        {
            get { return ((ICashReceiptEventLineBase)this).AccountId; }
            set { ((ICashReceiptEventLineBase)this).AccountId = value; }
        }

        #endregion

        /// <summary>
        /// Negates both amounts. For example, 12.50 becomes -12.50, and a second call restores
        /// 12.50. A null Amount stays null, because multiplying a nullable value lifts the
        /// operator.
        /// </summary>
        public virtual void Reverse()
        {
            this.Amount = this.Amount * -1;
            this.AmountForeign = this.AmountForeign * -1;
        }

        /// <summary>
        /// Goes through the virtual Clone, so a derived line that overrides Clone returns its own
        /// type here.
        /// </summary>
        ILine ICloneable<ILine>.Clone()
        {
            return (ILine)this.Clone();
        }

        ILineCollection ILine.Parent
        {
            get { return this.Parent; }
            // The cast throws InvalidCastException when the given collection is not a
            // CashReceiptEvent.
            set { this.Parent = (CashReceiptEvent) value; }
        }

        public CashReceiptEvent Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Clones this line.
        /// </summary>
        /// <returns></returns>
        CashReceiptEventLineBase ICloneable<CashReceiptEventLineBase>.Clone()
        {
            // Builds a CashReceiptEventLineBase through the copy constructor directly, instead of
            // calling the virtual Clone.
            return new CashReceiptEventLineBase(this);
        }

        /// <summary>
        /// Clones this line; the derived line classes override it to keep their own type.
        /// </summary>
        public virtual ISAPICashReceiptEventLineBase Clone()
        {
            // Derived line types override this method to build their own type.
            return new CashReceiptEventLineBase(this);
        }

        /// <summary>
        /// Creates the tracked tax transaction.
        /// </summary>
        protected override void CreateTrackedTaxTransaction()
        {
            // create tax transaction
            _taxTransactionFacet = new TaxTransactionFacet<CashReceiptEvent>(
                this,
                () => this.TaxTransaction,
                tt => this.TaxTransaction = tt);
        }

        /// <summary>
        /// Prepares for insert.
        /// </summary>
        public override void PrepareForInsert()
        {
            // The line is prepared by the base class before its tax transaction is prepared by the
            // facet.
            base.PrepareForInsert();
            _taxTransactionFacet.PrepareForInsert();
        }

        /// <summary>
        /// Prepares for update.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            _taxTransactionFacet.PrepareForUpdate();
        }

        /// <summary>
        /// Gets the list for attach.
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // The facet's entities are appended after the line's own, so the tax transaction is
            // attached together with the line.
            return base.GetListForAttach().Concat(_taxTransactionFacet.GetListForAttach());
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            // The tax changes are merged into the line's change list, so a single update carries
            // both.
            var tax = _taxTransactionFacet.GetChangeListForUpdate();
            return base.GetChangeListForUpdate().MergeWith(tax);
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // Deleting a line also adds the tax transaction's deletions to the same change list.
            return base.GetChangeListForDelete().MergeWith(_taxTransactionFacet.GetChangeListForDelete());
        }

        protected static void CreateFromDynamic(CashReceiptEventLineBase eventLineBase, dynamic businessEventLine,
            TaxTransaction taxTransaction)
        {
            // ParentBusinessEventId is read from the dynamic source at run time, so a source
            // without that member fails with a runtime binder error. The base CreateFromDynamic
            // fills the remaining fields.
            eventLineBase._ParentBusinessEventId = businessEventLine.ParentBusinessEventId;

            BusinessEventLine.CreateFromDynamic(eventLineBase, businessEventLine, taxTransaction);
        }





        /// <summary>
        /// Updates the parent.
        /// </summary>
        /// <param name="evt">The evt.</param>
        public void UpdateParent(CashReceiptEvent evt)
        {
            // Sets only the field. Unlike the BusinessEvent setter, it raises no change events,
            // updates no collection and leaves ParentBusinessEventId as it was.
            _BusinessEvent = evt;
        }
    }
}
