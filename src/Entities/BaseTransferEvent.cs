/*
 * Defines a persisted transfer-type business event that holds account and card foreign keys,
 * cached totals, allocated amounts and a creation-rule id. Each scalar setter does nothing when
 * the value is unchanged; otherwise the decimal ones first check that the value fits SQL
 * decimal(19,6), then raise changing/changed notifications and force change detection. The Account
 * and Card navigation properties load through the optional lazy loader and keep their id fields in
 * step, and Card also updates the owning card's BaseTransferEvent collection. The base class never
 * computes amounts itself: virtual GetAmount/GetAmountForeign throw unless a derived class
 * overrides them. IAmount wrappers over those methods and over AllocatedAmount are rebuilt after
 * deserialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// The BaseTransferEvent entity
    /// </summary>
    [Serializable]
    public class BaseTransferEvent
        : BusinessEvent
        , ISAPIBaseTransferEvent
        , IBaseTransferEvent
        , IBaseTransferEventBase
        , IFinanciallyChangeableEvent
        , ITransferEvent
    {
        /// <summary>
        /// Backing fields for the mapped columns; the property setters write them after validation
        /// and notification, while CreateFromDynamic and the navigation setters write some of them
        /// directly.
        /// </summary>
        private Int32? _AccountId;
        private decimal _CachedAmount;
        private decimal _CachedAmountForeign;
        private decimal _CachedTaxAmount;
        private decimal _CachedTaxAmountForeign;
        private Int32? _CardId;
        private decimal _AllocatedAmount;
        private decimal _AllocatedAmountForeign;
        private Int32? _BFCreationRuleId;
        /// <summary>
        /// Only _Account is excluded from serialization; the attribute does not reach _Card on the
        /// next line, so a serialized event carries its Card object but not its Account object.
        /// </summary>
        [NonSerialized]
        private Account _Account;
        private Card _Card;

        /// <summary>
        /// Called from the parameterless constructor so that _amount exists before any caller reads
        /// IBaseTransferEventBase.Amount.
        /// </summary>
        private void OnCreated()
        {
            InitialiseAmount();
        }

        /// <summary>
        /// empty constructor
        /// </summary>
        public BaseTransferEvent()
        {
            _Account = null;
            _Card = null;
            // Every new instance starts as a TransferJournal; the value is written to the field
            // during construction, before any loader is attached.
            _Type = (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.TransferJournal;

            OnCreated();
        }

        /// <summary>
        /// This constructor supports lazy loading
        /// </summary>
        public BaseTransferEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // The chained this() call has already set the defaults and _amount, so only the two
            // loaders remain to be stored; either may be null.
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
                // Nullable comparison: null to null counts as equal, so assigning null twice
                // raises no notifications.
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
        [Column("CachedAmount")]
        public decimal CachedAmount
        {
            get
            {
                return _CachedAmount;
            }
            set
            {
                if (_CachedAmount != value)
                {
                    try
                    {
                        // Precision 19 with scale 6 leaves 13 integer digits, so a value such as
                        // 10,000,000,000,000 (14 digits) fails here. The converted result is
                        // discarded, so the original decimal is what gets stored.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception e)
                    {
                        // Any failure of the check becomes a HuxleyDataException with
                        // InvalidNumber, keeping the original as the inner exception. The field is
                        // left unchanged and no notification is sent.
                        throw new HuxleyDataException(ExceptionCodes.InvalidNumber, e);
                    }

                    // Changing is raised before the write and Changed after it, then change
                    // detection is forced so the new value is tracked at once.
                    SendPropertyChanging();
                    _CachedAmount = value;
                    SendPropertyChanged("CachedAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CachedAmountForeign")]
        public decimal CachedAmountForeign
        {
            get
            {
                return _CachedAmountForeign;
            }
            set
            {
                if (_CachedAmountForeign != value)
                {
                    try
                    {
                        // Same decimal(19,6) range check as CachedAmount, applied to the
                        // foreign-currency value.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidNumber, e);
                    }

                    SendPropertyChanging();
                    _CachedAmountForeign = value;
                    SendPropertyChanged("CachedAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CachedTaxAmount")]
        public decimal CachedTaxAmount
        {
            get
            {
                return _CachedTaxAmount;
            }
            set
            {
                if (_CachedTaxAmount != value)
                {
                    try
                    {
                        // Same decimal(19,6) range check, here for the local tax total.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidNumber, e);
                    }

                    SendPropertyChanging();
                    _CachedTaxAmount = value;
                    SendPropertyChanged("CachedTaxAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CachedTaxAmountForeign")]
        public decimal CachedTaxAmountForeign
        {
            get
            {
                return _CachedTaxAmountForeign;
            }
            set
            {
                if (_CachedTaxAmountForeign != value)
                {
                    try
                    {
                        // Same decimal(19,6) range check for the foreign tax total.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidNumber, e);
                    }

                    SendPropertyChanging();
                    _CachedTaxAmountForeign = value;
                    SendPropertyChanged("CachedTaxAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CardId")]
        public Int32? CardId
        {
            get
            {
                return _CardId;
            }
            set
            {
                if (_CardId != value)
                {
                    SendPropertyChanging();
                    _CardId = value;
                    SendPropertyChanged("CardId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("AllocatedAmount")]
        public decimal AllocatedAmount
        {
            get
            {
                return _AllocatedAmount;
            }
            set
            {
                if (_AllocatedAmount != value)
                {
                    try
                    {
                        // Same range check; this setter is also reached through the MutableAmount
                        // built in InitializeAllocatedMutableAmount, so writes made there are
                        // validated too.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidNumber, e);
                    }

                    SendPropertyChanging();
                    _AllocatedAmount = value;
                    SendPropertyChanged("AllocatedAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("AllocatedAmountForeign")]
        public decimal AllocatedAmountForeign
        {
            get
            {
                return _AllocatedAmountForeign;
            }
            set
            {
                if (_AllocatedAmountForeign != value)
                {
                    try
                    {
                        // Same decimal(19,6) range check for the foreign allocated amount.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidNumber, e);
                    }

                    SendPropertyChanging();
                    _AllocatedAmountForeign = value;
                    SendPropertyChanged("AllocatedAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("BFCreationRuleId")]
        public Int32? BFCreationRuleId
        {
            get
            {
                return _BFCreationRuleId;
            }
            set
            {
                if (_BFCreationRuleId != value)
                {
                    SendPropertyChanging();
                    _BFCreationRuleId = value;
                    SendPropertyChanged("BFCreationRuleId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Declared without an access modifier, so this navigation property is private to the class
        /// even though it is mapped.
        /// </summary>
        [Mapped]
        Account Account
        {
            get
            {
                // Both loaders are null-conditional; an instance made with the parameterless
                // constructor returns the field as it stands.
                _LazyLoader?.Load(this, "Account");
                _LoadInvoker?.Invoke(_Account);

                return _Account;
            }
            set
            {
                Account previousValue = _Account;
                if (previousValue != value)
                {
                    SendPropertyChanging();
                    _Account = value;
                    SendPropertyChanged("Account");
                    // _AccountId is set directly from the entity's RealId rather than through
                    // AccountId, so no separate AccountId notification is raised. Here Changed is
                    // raised before the id is updated.
                    if (value != null)
                    {
                        _AccountId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _AccountId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public Card Card
        {
            get
            {
                _LazyLoader?.Load(this, "Card");
                _LoadInvoker?.Invoke(_Card);

                return _Card;
            }
            set
            {
                Card previousValue = _Card;
                if (previousValue != value)
                {
                    SendPropertyChanging();
                    // _Card is cleared before removal from the old card's collection, so code
                    // reached from Remove that reads _Card sees this event as already detached.
                    if (previousValue != null)
                    {
                        _Card = null;
                        previousValue.BaseTransferEvent.Remove(this);
                    }
                    _Card = value;
                    if (value != null)
                    {
                        // The event is added to the new card's collection before CardId is taken
                        // from RealId. Changed is raised only after both sides agree.
                        value.BaseTransferEvent.Add(this);
                        _CardId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _CardId = null;
                    }
                    SendPropertyChanged("Card");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// A list of Type Ids for BaseTransferEvent
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> BaseTransferEvent_TypeIds = new List<int>()
        {
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.TransferJournal,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.SaleInvoice,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.PurchaseOrder,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.SaleQuote,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.SaleOrder,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.PurchaseInvoice,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.PointOfSale,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.ConsumptionEntry,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.PaymentReceived,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.PaymentReceivedDebitNote,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.PaymentMade,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.PaymentMadeDebitNote,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.CustomerRefund,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.SupplierRefund,
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.ReportPackagePayment,
        };

        /// <summary>
        /// The amount of the event in foreign currency, as calculated by the derived class.
        /// </summary>
        public decimal? AmountForeign
        {
            // Calls the virtual method on each read with no caching; on the base class this throws
            // NotSupportedException.
            get
            {
                return GetAmountForeign();
            }
        }

        #region Calculations
        /// <summary>
        /// Excluded from serialization and rebuilt in OnDeserialized.
        /// </summary>
        [NonSerialized]
        private IAmount _amount;

        /// <summary>
        /// Derived classes must override this; the Amount wrapper calls it through virtual
        /// dispatch.
        /// </summary>
        protected virtual decimal GetAmount()
        {
            throw new NotSupportedException("Must implement GetAmount in the derived class");
        }

        protected virtual decimal GetAmountForeign()
        {
            throw new NotSupportedException("Must implement GetAmountForeign in the derived class");
        }

        /// <summary>
        /// A fresh Amount is built on every read, so each caller gets a wrapper bound to the
        /// current GetAmount override.
        /// </summary>
        IAmount IBaseTransferEventBase.Amount
        {
            get
            {
                InitialiseAmount();
                return _amount;
            }
        }

        /// <summary>
        /// Passes the GetAmount method group as a delegate, so the override in the runtime type is
        /// what gets evaluated.
        /// </summary>
        void InitialiseAmount()
        {
            _amount = new Amount(GetAmount);
        }
        #endregion Calculations

        #region Allocations
        [NonSerialized]
        private IAmount _allocatedAmount;

        void InitializeAllocatedAmount()
        {
            // The lambda reads the AllocatedAmount property each time it runs, so the wrapper
            // reflects later changes rather than a snapshot.
            _allocatedAmount = new Amount(() => AllocatedAmount);
        }

        [NonSerialized]
        private IMutableAmount _allocatedMutableAmount;

        void InitializeAllocatedMutableAmount()
        {
            // The setter lambda goes through the AllocatedAmount property, so values written
            // through this wrapper get the decimal(19,6) check, notifications and change
            // detection.
            _allocatedMutableAmount = new MutableAmount(() => AllocatedAmount, _v => AllocatedAmount = _v);
        }

        /// <summary>
        /// Deserialization does not run the constructor, and all three wrappers are NonSerialized,
        /// so each is rebuilt here to avoid null references afterwards.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext streamingContext)
        {
            InitialiseAmount();
            InitializeAllocatedAmount();
            InitializeAllocatedMutableAmount();
        }

        IAmount IBaseTransferEvent.AllocatedAmount
        {
            get
            {
                // Unlike the Amount wrapper, this one is created on first access and then reused.
                if (_allocatedAmount == null)
                {
                    InitializeAllocatedAmount();
                }
                return _allocatedAmount;
            }
        }

        IMutableAmount ISAPIBaseTransferEvent.AllocatedAmount
        {
            get
            {
                // Also created lazily and reused; this mutable wrapper is exposed only through
                // ISAPIBaseTransferEvent.
                if (_allocatedMutableAmount == null)
                {
                    InitializeAllocatedMutableAmount();
                }
                return _allocatedMutableAmount;
            }
        }
        #endregion Allocations

        /// <summary>
        /// Forwards to IBaseTransferEventBase.Amount, so this also returns a newly built wrapper on
        /// each read.
        /// </summary>
        IAmount ITransferEvent.Amount { get => ((IBaseTransferEventBase)this).Amount; }

        /// <summary>
        /// Forwards to the public AmountForeign, which depends on the derived GetAmountForeign.
        /// </summary>
        decimal? ITransferEvent.AmountForeign { get => AmountForeign; }

        #region Helper Methods

        /// <summary>
        /// Sums the local-currency value of every line; an empty sequence gives 0. Lines of 10 and
        /// 2.5 give 12.5.
        /// </summary>
        protected static decimal GetExclusiveAmountTotal(IEnumerable<IFinanceLine> financeLines)
        {
            return financeLines.Sum(l => l.Amount.ValueInLocalCurrency);
        }

        /// <summary>
        /// Lines without a foreign amount count as 0, so lines of 5, null and 3 give 8.
        /// </summary>
        protected static decimal GetExclusiveAmountForeignTotal(IEnumerable<IFinanceLine> financeLines)
        {
            return financeLines.Sum(l => l.AmountForeign.GetValueOrDefault());
        }

        /// <summary>
        /// Lines with no TaxTransaction are skipped rather than throwing; if none have one, the
        /// total is 0.
        /// </summary>
        protected static decimal GetEffectiveTaxAmountTotal(IEnumerable<ITaxableLine> financeLines)
        {
            return financeLines.Where(l => l.TaxTransaction != null)
                               .Sum(l => l.TaxTransaction.EffectiveTaxAmount.ValueInLocalCurrency);
        }

        /// <summary>
        /// Same filtering as the local tax total, summing EffectiveTaxAmountForeign directly, since
        /// it is read without a currency accessor.
        /// </summary>
        protected static decimal GetEffectiveTaxAmountForeignTotal(IEnumerable<ITaxableLine> financeLines)
        {
            return financeLines.Where(l => l.TaxTransaction != null)
                               .Sum(l => l.TaxTransaction.EffectiveTaxAmountForeign);
        }

        /// <summary>
        /// Copies values from a dynamic source straight into the fields, bypassing the setters, so
        /// there is no range check, no notification and no forced change detection. Navigation
        /// objects are not set. A source lacking a member, or holding a value that cannot be
        /// converted, fails only at runtime binding.
        /// </summary>
        protected static void CreateFromDynamic(BaseTransferEvent newBaseTransferEvent, dynamic businessEvent)
        {
            // Base event fields are filled first, then the transfer-specific columns.
            BusinessEvent.CreateFromDynamic(newBaseTransferEvent, businessEvent);

            newBaseTransferEvent._AccountId = businessEvent.AccountId;
            newBaseTransferEvent._CachedAmount = businessEvent.CachedAmount;
            newBaseTransferEvent._CachedAmountForeign = businessEvent.CachedAmountForeign;
            newBaseTransferEvent._CachedTaxAmount = businessEvent.CachedTaxAmount;
            newBaseTransferEvent._CachedTaxAmountForeign = businessEvent.CachedTaxAmountForeign;
            newBaseTransferEvent._CardId = businessEvent.CardId;
            newBaseTransferEvent._AllocatedAmount = businessEvent.AllocatedAmount;
            newBaseTransferEvent._AllocatedAmountForeign = businessEvent.AllocatedAmountForeign;
            newBaseTransferEvent._BFCreationRuleId = businessEvent.BFCreationRuleId;
        }
        #endregion
    }
}
