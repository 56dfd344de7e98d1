/*
 * Represents a purchase order line that carries a money amount, an optional account, job and date,
 * and an optional tax transaction. Each mapped setter checks the value against its SQL column
 * limits, raises change notifications only when the value differs, and forces change detection.
 * Each navigation getter lazy-loads first, and each navigation setter copies the related entity's
 * id into the matching foreign key field. A TaxTransactionFacet holds the tax transaction and
 * appends its own steps to the base class's insert, update, attach and delete steps. The facet and
 * an IMutableAmount wrapper both call back into this instance through delegates, so they are
 * rebuilt or rebound after construction, copying and deserialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class PurchaseOrderFinancialLine : PurchaseOrderLineBase, ISAPIPurchaseOrderFinancialLine, ITaxableLine, IFinanceLine

    {
        #region Static

        /// <summary>
        /// The PurchaseOrderLineType values whose lines are represented by this class; the list is
        /// mutable but exposed only as IEnumerable.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> PurchaseOrderFinancialLine_TypeIds = new List<int>()
        {
            (int)PurchaseOrderLineType.Expense,
            (int)PurchaseOrderLineType.AssetsAndLiabilities,
            (int)PurchaseOrderLineType.RecurringTransactions,
            (int)PurchaseOrderLineType.FreightHeader,
            (int)PurchaseOrderLineType.FreightExpense,
            (int)PurchaseOrderLineType.GSTAdjustment,
            (int)PurchaseOrderLineType.GSTExpense,
            (int)PurchaseOrderLineType.GSTLCT,
        };

        #endregion

        #region Fields
        /// <summary>
        /// Backing fields for the mapped columns; CreateFromDynamic writes them directly, skipping
        /// the setters' checks and notifications.
        /// </summary>
        private Int32? _AccountId;
        private Decimal _Amount;
        private Decimal _AmountForeign;
        private Int32? _JobId;
        private Int32? _TaxTransactionId;
        private DateTime? _Date;

        /// <summary>
        /// Account and Job are marked NonSerialized and so are left out of binary serialization,
        /// while the TaxTransaction field is serialized with the line.
        /// </summary>
        [NonSerialized]
        private Account _Account;
        [NonSerialized]
        private Job _Job;
        private TaxTransaction _TaxTransaction;

        /// <summary>
        /// Not serialized; OnDeserialized rebuilds it and ResetParent clears it.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _amount;

        /// <summary>
        /// Wraps TaxTransaction for the interface views and the persistence steps; it is created in
        /// OnCreated, replaced in Copy and rebound in OnDeserialized.
        /// </summary>
        private TaxTransactionFacet<PurchaseOrder> _taxTransactionFacet;

        #endregion

        /// <summary>
        /// <see cref="Entity.OnCreated">see base</see>
        /// </summary>
        private void OnCreated()
        {
            // The facet reads and writes through the TaxTransaction property rather than the
            // field, so every write also updates TaxTransactionId and raises notifications.
            this._taxTransactionFacet =

                new TaxTransactionFacet<PurchaseOrder>(
                    this,
                    () => this.TaxTransaction,
                    tt => this.TaxTransaction = tt);

            PropertyChanged += OnPropertyChangedEvent;

            // On a new instance _Amount is already zero, so the setter's equality check means this
            // raises no change events.
            Amount = Decimal.Zero;

            InitializeAmount();
        }

        /// <summary>
        /// Constructor for our Entity. Use this when no LazyLoader is available.
        /// </summary>
        public PurchaseOrderFinancialLine()
        {
            _Account = null;
            _Job = null;
            _TaxTransaction = null;

            // A new line defaults to the Expense line type.
            _Type = (int)PurchaseOrderLineType.Expense;

            // Runs after the navigation fields are cleared so the facet and amount wrapper bind to
            // a fully reset instance.
            OnCreated();
        }

        /// <summary>
        /// Constructor for our Entity. Use this if the LazyLoader will be available.
        /// </summary>
        /// <param name="lazyLoader">A LazyLoader instance (see LazyLoaderFactory.Default.CreateLazyLoader).</param>
        /// <remarks>LazyLoader should be instantiated using constructor injection.</remarks>
        public PurchaseOrderFinancialLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // Chaining to this() builds the facet and amount wrapper first; the loader and invoker
            // stored here are then used by every navigation getter.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [Mapped]
        [Column("AccountId")]
        public Int32? AccountId
        {
            get
            {
                return _AccountId;
            }
            set
            {
                // Notifications fire only on a real change: SendPropertyChanging before the
                // assignment, SendPropertyChanged after it, then ForceDetectChanges.
                if (_AccountId != value)
                {
                    SendPropertyChanging();
                    _AccountId = value;
                    SendPropertyChanged("AccountId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Amount")]
        public Decimal Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                if (_Amount != value)
                {
                    try
                    {
                        var val =  new SqlDecimal(value);
                        // The conversion result is discarded; the call only checks that the value
                        // fits precision 19, scale 6, so at most 13 digits before the point. A
                        // value such as 12345678901234 throws, and the failure is rethrown as
                        // HuxleyDataException with Entities_DB_ValueInvalid.
                        SqlDecimal.ConvertToPrecScale( val , 19, 6 );
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.Entities_DB_ValueInvalid,ex);
                    }
                    SendPropertyChanging();
                    _Amount = value;
                    SendPropertyChanged("Amount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("AmountForeign")]
        public Decimal AmountForeign
        {
            get
            {
                return _AmountForeign;
            }
            set
            {
                if (_AmountForeign != value)
                {
                    try
                    {
                        var val = new SqlDecimal(value);
                        // Same precision 19, scale 6 check as Amount; a failing value is never
                        // stored and no notification is raised.
                        SqlDecimal.ConvertToPrecScale(val, 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.Entities_DB_ValueInvalid,ex);
                    }
                    SendPropertyChanging();
                    _AmountForeign = value;
                    SendPropertyChanged("AmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("JobId")]
        public Int32? JobId
        {
            get
            {
                return _JobId;
            }
            set
            {
                if (_JobId != value)
                {
                    SendPropertyChanging();
                    _JobId = value;
                    SendPropertyChanged("JobId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("TaxTransactionId")]
        public Int32? TaxTransactionId
        {
            get
            {
                return _TaxTransactionId;
            }
            set
            {
                if (_TaxTransactionId != value)
                {
                    SendPropertyChanging();
                    _TaxTransactionId = value;
                    SendPropertyChanged("TaxTransactionId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Date",TypeName = "datetime")]
        public DateTime? Date
        {
            get
            {
                return _Date;
            }
            set
            {
                if (_Date != value)
                {
                    if (value != null)
                    {
                        // Null skips the check; a non-null value outside the SQL datetime range,
                        // such as DateTime.MinValue, is rejected before any notification.
                        if (value.Value < (DateTime)SqlDateTime.MinValue || value.Value > (DateTime)SqlDateTime.MaxValue)
                        {
                            {
                                throw new HuxleyDataException(ExceptionCodes.Entities_DB_ValueInvalid, "Invalid Date", value);
                            }
                        }
                    }
                    SendPropertyChanging();
                    _Date = value;
                    SendPropertyChanged("Date");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private Account Account
        {
            get
            {
                // The lazy loader, when present, fills _Account on first read; the load invoker is
                // then called with whatever the field holds. With neither present, the field is
                // returned as it is.
                this._LazyLoader?.Load(this, "Account");

                _LoadInvoker?.Invoke(_Account);

                return _Account;
            }
            set
            {
                if (_Account != value)
                {
                    SendPropertyChanging();
                    _Account = value;
                    SendPropertyChanged("Account");
                    // The id is written to the backing field, not through AccountId, so no
                    // separate AccountId notification is raised; null clears the id. Setting
                    // AccountId alone leaves _Account untouched.
                    if (value != null)
                    {
                        _AccountId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _AccountId = default(Int32?);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private Job Job
        {
            get
            {
                this._LazyLoader?.Load(this, "Job");

                _LoadInvoker?.Invoke(_Job);

                return _Job;
            }
            set
            {
                if (_Job != value)
                {
                    SendPropertyChanging();
                    _Job = value;
                    SendPropertyChanged("Job");
                    if (value != null)
                    {
                        // Same navigation-to-key rule as Account: the job's RealId goes into
                        // _JobId, and null clears it.
                        _JobId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _JobId = default(Int32?);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public TaxTransaction TaxTransaction
        {
            get
            {
                this._LazyLoader?.Load(this, "TaxTransaction");

                _LoadInvoker?.Invoke(_TaxTransaction);

                return _TaxTransaction;
            }
            set
            {
                if (_TaxTransaction != value)
                {
                    SendPropertyChanging();
                    _TaxTransaction = value;
                    SendPropertyChanged("TaxTransaction");
                    if (value != null)
                    {
                        // Assigning a tax transaction also sets _TaxTransactionId from its RealId,
                        // which keeps the key in step when the facet writes through this property.
                        _TaxTransactionId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _TaxTransactionId = default(Int32?);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        protected PurchaseOrderFinancialLine(PurchaseOrderFinancialLine source)
            : this()
        {
            // Copy runs after this() and replaces the facet that the parameterless constructor
            // created.
            Copy(source);
        }

        #region IFinancialLineBase Members

        ITaxTransaction IFinancialLineBase.TaxTransaction
        {
            get
            {
                // Builds the facet when it is absent before the read; the setter below has no such
                // check and expects the facet to exist.
                if (this._taxTransactionFacet == null)
                {
                    this._taxTransactionFacet =

                        new TaxTransactionFacet<PurchaseOrder>(
                            this,
                            () => this.TaxTransaction,
                            tt => this.TaxTransaction = tt);
                }
                // Returns the ITaxTransaction view the facet builds over the TaxTransaction
                // entity.
                return _taxTransactionFacet.TaxTransaction.Value;
            }
            set
            {
                _taxTransactionFacet.TaxTransaction.Value = value;
            }
        }

        #endregion

        #region IAmountsLine Members

        IMutableAmount IAmountsLine.Amount
        {
            get
            {
                // Every read builds a new wrapper, which also restores _amount after ResetParent
                // has set it to null.
                InitializeAmount();

                return _amount;
            }
        }

        Decimal? IAmountsLine.AmountForeign
        {
            get
            {
                return this.AmountForeign;
            }
            set
            {
                // A null foreign amount is stored as zero, so the getter never returns null.
                this.AmountForeign = value.GetValueOrDefault();
            }
        }

        #endregion

        #region ITaxableLine Members

        ITaxTransaction ITaxableLine.TaxTransaction
        {
            get
            {
                // Shares the IFinancialLineBase implementation, so both interfaces go through the
                // same facet.
                return ((IFinancialLineBase)this).TaxTransaction;
            }
            set
            {
                ((IFinancialLineBase)this).TaxTransaction = value;
            }
        }

        #endregion

        #region PurchaseOrderLineBase Overrides

        /// <summary>
        /// <see cref="PurchaseOrderLineBase">see base</see>
        /// </summary>
        public override ISAPIPurchaseOrderLineBase Clone()
        {
            // Copies through the protected copy constructor, which gives the clone its own facet
            // built from this line's facet.
            return new PurchaseOrderFinancialLine(this);
        }

        /// <summary>
        /// <see cref="PurchaseOrderLineBase">see base</see>
        /// </summary>
        public override void Reverse()
        {
            // Both negations go through the setters, so they are validated and notified; for
            // example an Amount of 150.25 becomes -150.25. A present tax transaction is reversed
            // through its facet view.
            Amount = -Amount;
            AmountForeign = -AmountForeign;

            if (((IFinancialLineBase)this).TaxTransaction != null)
			{
				((IFinancialLineBase)this).TaxTransaction.Reverse();
			}
       }

        /// <summary>
        /// <see cref="PurchaseOrderLineBase">see base</see>
        /// </summary>
        public override void PrepareForInsert()
        {
            // Base preparation runs first, then the facet prepares the tax transaction.
            base.PrepareForInsert();

            this._taxTransactionFacet.PrepareForInsert();
        }

        /// <summary>
        /// <see cref="PurchaseOrderLineBase">see base</see>
        /// </summary>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // The attach list is the base items followed by the facet's tax transaction items.
            return base.GetListForAttach().Concat(this._taxTransactionFacet.GetListForAttach());
        }

        /// <summary>
        /// <see cref="PurchaseOrderLineBase">see base</see>
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            this._taxTransactionFacet.PrepareForUpdate();
        }

        /// <summary>
        /// <see cref="PurchaseOrderLineBase">see base</see>
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            // The facet's update changes are merged into the base change list, so the tax
            // transaction is saved together with the line.
            var taxTransactionList = this._taxTransactionFacet.GetChangeListForUpdate();

            return base.GetChangeListForUpdate().MergeWith(taxTransactionList);
        }

        /// <summary>
        /// <see cref="PurchaseOrderLineBase">see base</see>
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // Delete merges the facet's tax transaction changes into the base list the same way.
            return (base.GetChangeListForDelete().MergeWith(this._taxTransactionFacet.GetChangeListForDelete()));
        }

        public virtual void OnLoaded()
        {
            // Reading the property triggers the lazy load and the load invoker for the tax
            // transaction; the value itself is discarded.
            var tt = TaxTransaction;
        }

        #endregion

        #region Private Methods

        protected void Copy(PurchaseOrderFinancialLine other)
        {
            // Parent is assigned before CopyEntity copies the remaining entity state from the
            // source.
            Parent = other.Parent;

            CopyEntity(other);
      
            // The new facet is built from the source's facet but bound to this instance's
            // TaxTransaction property.
            this._taxTransactionFacet =

                new TaxTransactionFacet<PurchaseOrder>(
                    other._taxTransactionFacet,
                    this,
                    () => this.TaxTransaction,
                    tt => this.TaxTransaction = tt);
        }

        private void InitializeAmount()
        {
            // Reads and writes go through the Amount property, so writes through the wrapper are
            // range-checked and raise notifications.
            _amount = new MutableAmount(() => Amount, (_v) => Amount = _v);
        }

        #endregion

        #region Extra Serialization Code

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // _amount is not serialized and the facet's delegates point at a specific instance, so
            // both are rebuilt for the deserialized object.
            InitializeAmount();

            this._taxTransactionFacet.InjectFuncDelegates(
                () => this.TaxTransaction,
                tt => this.TaxTransaction = tt);
        }
        #endregion Extra Serialization Code

        protected override void ResetParent(PurchaseOrder newParent)
        {
            // The wrapper is dropped here and rebuilt on the next IAmountsLine.Amount read.
            _amount = null;

            // Reading TaxTransaction here may lazy-load it before its aggregate root is moved to
            // the new parent.
            if (TaxTransaction != null)
            {
                TaxTransaction.SetAggregateRoot(newParent);
            }
        }

        #region Static Methods

        protected static void CreateFromDynamic(PurchaseOrderFinancialLine line, dynamic dynamicQuoteLine)
        {
            // Base fields are filled first; the fields below are assigned directly, so no range
            // checks, notifications or change detection run. Each dynamic value must convert to
            // the field's type at runtime. Only the tax transaction id is set, not the navigation.
            PurchaseOrderLineBase.CreateFromDynamic(line, dynamicQuoteLine);

            line._AccountId = dynamicQuoteLine.AccountId;
            line._Amount = dynamicQuoteLine.Amount;
            line._AmountForeign = dynamicQuoteLine.AmountForeign;
            line._Date = dynamicQuoteLine.Date;
            line._JobId = dynamicQuoteLine.JobId;
            line._TaxTransactionId = dynamicQuoteLine.TaxTransactionId;
        }

        public static PurchaseOrderFinancialLine CreateFromDynamic(dynamic dynamicOrderLine)
        {
            // Uses the parameterless constructor, so the line has no lazy loader or load invoker
            // and its navigation getters return only what their fields hold.
            var line =
                new PurchaseOrderFinancialLine();

            PurchaseOrderFinancialLine.CreateFromDynamic(line, dynamicOrderLine);

            return line;
        }

        #endregion
    }
}
