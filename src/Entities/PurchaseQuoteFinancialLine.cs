/*
 * Represents a purchase quote line that carries an account, a job, home and foreign amounts, a
 * date and a tax transaction. Each mapped setter does nothing when the value is unchanged.
 * Otherwise it validates the value, raises changing and changed notifications and forces change
 * detection. Navigation getters go through the lazy loader and load invoker. The tax transaction
 * is handled by a facet that is built at construction, rebuilt on copy and rebound after
 * deserialization. The facet's insert, update, attach and delete work is merged into the line's
 * own persistence calls.
 */
using System;
using System.Collections.Generic;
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
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Financial purchase quote line, exposed through several line interfaces so that amount and
    /// tax code can treat it the same way as other amount-bearing, taxable lines.
    /// </summary>
    [Serializable]
    public class PurchaseQuoteFinancialLine : PurchaseQuoteLineBase, ISAPIPurchaseQuoteFinancialLine, IPurchaseQuoteFinancialLine, IAmountsLine, ITaxableLine
    {
        /// <summary>
        /// Foreign-key and column backing fields; the navigation setters below write these directly
        /// to keep the ids in step with the entities.
        /// </summary>
        private int? _AccountId;
        private decimal _Amount;
        private decimal _AmountForeign;
        private int? _JobId;
        private int? _TaxTransactionId;
        private DateTime? _Date;

        /// <summary>
        /// Marked NonSerialized, so after binary deserialization the Account object is null while
        /// _AccountId is kept.
        /// </summary>
        [NonSerialized]
        private Account _Account;

        [NonSerialized]
        private Job _Job;

        /// <summary>
        /// Unlike Account and Job, the tax transaction object is serialized with the line.
        /// </summary>
        private TaxTransaction _TaxTransaction;

        /// <summary>
        /// Mutable-amount wrapper; it is not serialized and is rebuilt by InitializeAmount.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _amount;

        /// <summary>
        /// Facet that wraps TaxTransaction through a getter and setter delegate bound to this
        /// instance.
        /// </summary>
        private TaxTransactionFacet<PurchaseQuote> _taxTransactionFacet;
        /// <summary>
        /// Shared setup run by every constructor path: it creates the tax facet and subscribes to
        /// property changes.
        /// </summary>
        private void OnCreated()
        {
            _taxTransactionFacet = new TaxTransactionFacet<PurchaseQuote>(
                this, () => TaxTransaction, tt => { TaxTransaction = tt; });

            PropertyChanged += OnPropertyChangedEvent;
            Amount = 0;
        }
        /// <summary>
        /// Sets Type to 4, which is the first value in PurchaseQuoteFinancialLine_TypeIds.
        /// </summary>
        public PurchaseQuoteFinancialLine()
        {
            _Account = default(Account);
            _Job = default(Job);
            _TaxTransaction = default(TaxTransaction);
            _Type = 4;
            OnCreated();
        }
        /// <summary>
        /// Constructor used with EF Core lazy loading; the stored loader and invoker are consulted
        /// by the navigation getters.
        /// </summary>
        public PurchaseQuoteFinancialLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        [Mapped]
        [Column("AccountId")]
        public int? AccountId
        {
            get
            {
                return _AccountId;
            }

            set
            {
                int? num = _AccountId;
                int? num2 = value;
                // Both checks are needed for nullables. For example, going from null to 0 gives 0
                // == 0 on GetValueOrDefault, but HasValue differs, so the change is still
                // detected.
                if (num.GetValueOrDefault() != num2.GetValueOrDefault() || num.HasValue != num2.HasValue)
                {
                    // Changing is raised before the field is written and changed after it, then
                    // change detection is forced so the tracker sees the new value.
                    SendPropertyChanging();
                    _AccountId = value;
                    SendPropertyChanged("AccountId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [Mapped]
        [Column("Amount")]
        public decimal Amount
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
                        // The conversion only checks that the value fits decimal(19,6), which
                        // allows at most 13 integer digits, so 10^13 fails. The converted result
                        // is discarded, so the original value is what gets stored.
                        _ = SqlDecimal.ConvertToPrecScale(value, 19, 6);
                    }
                    catch (Exception ex)
                    {
                        // Any conversion failure is rethrown as HuxleyDataException HXLY10012,
                        // with the original exception kept as the inner one.
                        throw new HuxleyDataException(ExceptionCodes.HXLY10012, ex);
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
        public decimal AmountForeign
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
                        // Same decimal(19,6) fit check as Amount, applied to the foreign amount.
                        _ = SqlDecimal.ConvertToPrecScale(value, 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.HXLY10012, ex);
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
        public int? JobId
        {
            get
            {
                return _JobId;
            }

            set
            {
                int? num = _JobId;
                int? num2 = value;
                if (num.GetValueOrDefault() != num2.GetValueOrDefault() || num.HasValue != num2.HasValue)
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
        public int? TaxTransactionId
        {
            get
            {
                return _TaxTransactionId;
            }

            set
            {
                int? num = _TaxTransactionId;
                int? num2 = value;
                if (num.GetValueOrDefault() != num2.GetValueOrDefault() || num.HasValue != num2.HasValue)
                {
                    SendPropertyChanging();
                    _TaxTransactionId = value;
                    SendPropertyChanged("TaxTransactionId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Date", TypeName = "datetime")]
        public DateTime? Date
        {
            get
            {
                return _Date;
            }

            set
            {
                DateTime? num = _Date;
                DateTime? num2 = value;
                // A change occurs when exactly one side is null, or when both have values and
                // those values differ; two nulls count as equal.
                if (!((!num.HasValue || !num2.HasValue) ? (num.HasValue == num2.HasValue) : (num.GetValueOrDefault() == num2.GetValueOrDefault())))
                {
                    // Null is allowed, but non-null values must lie within the SqlDateTime range
                    // for the datetime column, so DateTime.MinValue is rejected.
                    if (value.HasValue && (value.Value < SqlDateTime.MinValue.Value || value.Value > SqlDateTime.MaxValue.Value))
                    {
                        throw new HuxleyDataException(ExceptionCodes.HXLY10012, "Invalid Date", new object[1] { value });
                    }

                    SendPropertyChanging();
                    _Date = value;
                    SendPropertyChanged("Date");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Each access asks the lazy loader to load Account and then passes the current value to
        /// the load invoker before returning it.
        /// </summary>
        [Mapped]
        private Account Account
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "Account");
                }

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
                    // Only the Account notification is raised here. _AccountId is taken from the
                    // entity's RealId, or cleared on null, by writing the field so the AccountId
                    // setter is bypassed.
                    if ((object)value != null)
                    {
                        _AccountId = new int?(((IEntityServices)(object)value).RealId);
                    }
                    else
                    {
                        _AccountId = default(int?);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Lazily loaded job navigation that follows the same pattern as Account.
        /// </summary>
        [Mapped]
        private Job Job
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "Job");
                }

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
                    // Keeps _JobId synchronised with the assigned job's RealId, or null, without
                    // raising a JobId notification.
                    if ((object)value != null)
                    {
                        _JobId = new int?(((IEntityServices)(object)value).RealId);
                    }
                    else
                    {
                        _JobId = default(int?);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Public navigation that the tax facet reads and writes through its delegates.
        /// </summary>
        [Mapped]
        public TaxTransaction TaxTransaction
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "TaxTransaction");
                }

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
                    // Keeps _TaxTransactionId aligned with the assigned transaction, or clears it
                    // on null.
                    if (value != null)
                    {
                        _TaxTransactionId = (value as IEntityServices).RealId;
                    }
                    else
                    {
                        _TaxTransactionId = default(int?);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The chained this() first builds a fresh facet, and Copy then replaces it with one copied
        /// from the source line.
        /// </summary>
        protected PurchaseQuoteFinancialLine(PurchaseQuoteFinancialLine source) : this()
        {
            Copy(source);
        }

        /// <summary>
        /// Returns an independent line built through the copy constructor.
        /// </summary>
        public override ISAPIPurchaseQuoteLineBase Clone()
        {
            return new PurchaseQuoteFinancialLine(this);
        }

        /// <summary>
        /// The facet is recreated here if it is null before its wrapped value is returned. The
        /// setter has no such guard and writes through the existing facet.
        /// </summary>
        ITaxTransaction IFinancialLineBase.TaxTransaction
        {
            get
            {
                if (_taxTransactionFacet == null)
                {
                    _taxTransactionFacet = new TaxTransactionFacet<PurchaseQuote>(
                        this, () => TaxTransaction, tt => { TaxTransaction = tt; });
                }
                
                return _taxTransactionFacet.TaxTransaction.Value;
            }

            set
            {
                _taxTransactionFacet.TaxTransaction.Value = value;
            }
        }

        /// <summary>
        /// Each read builds a new MutableAmount. Writes through it go to the Amount property, so
        /// they pass its precision check and raise notifications.
        /// </summary>
        IMutableAmount IAmountsLine.Amount
        {
            get
            {
                InitializeAmount();

                return _amount;
            }
        }

        decimal? IAmountsLine.AmountForeign
        {
            get
            {
                return AmountForeign;
            }
            set
            {
                // A null foreign amount is stored as 0.
                AmountForeign = value.GetValueOrDefault();
            }
        }

        ITaxTransaction ITaxableLine.TaxTransaction
        {
            // Forwards to the IFinancialLineBase implementation so that both interfaces share one
            // facet.
            get { return ((IFinancialLineBase) this).TaxTransaction; }
            set { ((IFinancialLineBase) this).TaxTransaction = value; }
        }

        /// <summary>
        /// The wrapper holds no value of its own; it reads and writes Amount on this line.
        /// </summary>
        private void InitializeAmount()
        {
            _amount = new MutableAmount(() => Amount, v => Amount = v);
        }

        /// <summary>
        /// Restores state that deserialization does not bring back: the NonSerialized amount
        /// wrapper, and the facet's accessors bound to this deserialized instance.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeAmount();
            _taxTransactionFacet.InjectFuncDelegates(
                () => this.TaxTransaction, tt => { this.TaxTransaction = tt; });
        }

        public override void PrepareForInsert()
        {
            // The base line is prepared before its tax facet.
            base.PrepareForInsert();
            _taxTransactionFacet.PrepareForInsert();
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // Attach list made of the base entities followed by those from the tax facet.
            return base.GetListForAttach().Concat(_taxTransactionFacet.GetListForAttach());
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            _taxTransactionFacet.PrepareForUpdate();
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            // The facet's pending tax changes are merged into the base line's update list, so both
            // are saved together.
            var taxTransactionFacetList = _taxTransactionFacet.GetChangeListForUpdate();

            return base.GetChangeListForUpdate().MergeWith(taxTransactionFacetList);
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // Deleting the line also yields the tax facet's delete changes.
            return base.GetChangeListForDelete().MergeWith(_taxTransactionFacet.GetChangeListForDelete());
        }

        public virtual void OnLoaded()
        {
            // Reading the property triggers the lazy load of the tax transaction once the line is
            // loaded.
            _ = TaxTransaction;
        }

        protected void Copy(PurchaseQuoteFinancialLine other)
        {
            // The parent and entity data are copied before the facet is built from the other
            // line's facet.
            Parent = other.Parent;
            CopyEntity(other);

            _taxTransactionFacet = new TaxTransactionFacet<PurchaseQuote>(
                other._taxTransactionFacet, this, () => TaxTransaction, tt => { TaxTransaction = tt; });
        }

        protected override void ResetParent(PurchaseQuote newParent)
        {
            // Clears the amount wrapper and moves the tax transaction's aggregate root to the new
            // quote, if there is one.
            _amount = null;

            TaxTransaction?.SetAggregateRoot(newParent);
        }

        /// <summary>
        /// Writes the backing fields directly, so no notifications, precision checks or date range
        /// checks run. Navigation objects are not set. Because the source is dynamic, a missing
        /// member or an incompatible type fails at runtime.
        /// </summary>
        protected static void CreateFromDynamic(PurchaseQuoteFinancialLine line, dynamic dynamicQuoteLine)
        {
            PurchaseQuoteLineBase.CreateFromDynamic(line, dynamicQuoteLine);

            line._AccountId = dynamicQuoteLine.AccountId;
            line._Amount = dynamicQuoteLine.Amount;
            line._AmountForeign = dynamicQuoteLine.AmountForeign;
            line._Date = dynamicQuoteLine.Date;
            line._JobId = dynamicQuoteLine.JobId;
            line._TaxTransactionId = dynamicQuoteLine.TaxTransactionId;
        }

        public static PurchaseQuoteFinancialLine CreateFromDynamic(dynamic dynamicQuoteLine)
        {
            // The parameterless constructor runs first, so the facet and default Type exist before
            // the fields are filled in.
            var line = new PurchaseQuoteFinancialLine();

            CreateFromDynamic(line, dynamicQuoteLine);

            return line;
        }

        /// <summary>
        /// Type ids grouped under this line class; the default Type of 4 is among them.
        /// </summary>
        [NonSerialized] public static IEnumerable<int> PurchaseQuoteFinancialLine_TypeIds = new List<int> {
            4, 5, 6, 7, 8, 9, 10, 11 };
    }
}
