/*
 * Holds one line of a purchase-return settlement event: a local amount, an optional foreign
 * amount, an optional gain/loss amount and account, and a back-reference to its parent event.
 * Setting `BusinessEvent` moves the line out of the old parent's line set and into the new one,
 * and keeps `ParentBusinessEventId` in step. A mutable amount adapter is rebuilt on demand and
 * after deserialization so callers can read and write `Amount` through `IAmountsLine`. `Reverse`
 * flips the sign of all three amounts through their setters.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlTypes;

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
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.DataAccessLayer.Utilities;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations.Schema;

    [System.Serializable]
    public class SettlePurchaseReturnEventLineBase : BusinessEventLine, ISAPISettlePurchaseReturnEventLineBase, ISettlePurchaseReturnEventLineBase, IGainLossInfoProvider, IAmountsLine, ICloneable<ISAPISettlePurchaseReturnEventLineBase>, IFinanceLine, IDescriptionLine
    {
        #region Constructors and Destructors

        /// <summary>
        /// Type ids this line class is associated with; a new instance itself uses 82.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> SettlePurchaseReturnEventLineBase_TypeIds = new List<int>()
        {
            61,
            62,
            82
        };

        private SettlePurchaseReturnEvent _BusinessEvent;

        private int? _ParentBusinessEventId;

        [NonSerialized]
        private Account _GainLossAccount;

        private int? _GainLossAccountId;

        private decimal? _GainLossAmount;

        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
            // New lines start with an amount of 0 rather than null, so sums and the amount adapter
            // have a value to read.
            Amount = 0m;
        }

        public SettlePurchaseReturnEventLineBase()
        {
            _BusinessEvent = null;
            _GainLossAccount = null;
            _Type = 82;
            OnCreated();
        }

        public SettlePurchaseReturnEventLineBase(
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
        [Column("ParentBusinessEventId")]
        public Nullable<int> ParentBusinessEventId
        {
            get
            {
                return this._ParentBusinessEventId;
            }

            set
            {
                // Set by `BusinessEvent` through the field directly, so that path raises no
                // "ParentBusinessEventId" notification.
                if ((this._ParentBusinessEventId != value))
                {
                    this.SendPropertyChanging();
                    this._ParentBusinessEventId = value;
                    this.SendPropertyChanged("ParentBusinessEventId");
                    this.ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("GainLossAccountId")]
        public Nullable<int> GainLossAccountId
        {
            get
            {
                return this._GainLossAccountId;
            }

            set
            {
                if ((this._GainLossAccountId != value))
                {
                    this.SendPropertyChanging();
                    this._GainLossAccountId = value;
                    this.SendPropertyChanged("GainLossAccountId");
                    this.ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("GainLossAmount")]
        public Nullable<decimal> GainLossAmount
        {
            get
            {
                return this._GainLossAmount;
            }

            set
            {
                if ((this._GainLossAmount != value))
                {
                    if (value.HasValue)
                        try
                        {
                            // Checks that the value fits a SQL decimal with 19 digits, 6 of them
                            // after the point (leaving 13 before it); the converted result is
                            // discarded, only a thrown exception matters.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value),  19 ,   6 );
                        }
                        catch (Exception e)
                        {
                            // Any conversion failure is rethrown as an out-of-range data
                            // exception, and the stored value stays unchanged.
                            throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.DB_ValueOutOfRange, e);
                        }
                    this.SendPropertyChanging();
                    this._GainLossAmount = value;
                    this.SendPropertyChanged("GainLossAmount");
                    this.ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public SettlePurchaseReturnEvent BusinessEvent
        {
            get
            {
                if (_LazyLoader != null) _LazyLoader.Load(this, "BusinessEvent");
                if ((_LoadInvoker != null)) _LoadInvoker.Invoke(this._BusinessEvent);
                return this._BusinessEvent;
            }

            set
            {
                var entity = this._BusinessEvent;
                // Parent changes are handled only when the reference differs, which also stops
                // re-entry from the parent set's callbacks.
                if ((entity != value))
                {
                    this.SendPropertyChanging();
                    if ((entity != null))
                    {
                        // The field is cleared before removing from the old parent's set, so if
                        // that set's cleanup callback assigns `BusinessEvent = null`, the equality
                        // check makes it a no-op.
                        this._BusinessEvent = null;
                        entity.BusinessEventLine.Remove(this);
                    }
                    // Likewise the new parent is stored before `Add`, so a callback that assigns
                    // this same parent back finds nothing to change.
                    this._BusinessEvent = value;
                    if ((value != null))
                    {
                        value.BusinessEventLine.Add(this);
                        // The parent id comes from the parent's `RealId`; clearing the parent
                        // clears the id too.
                        this._ParentBusinessEventId = ((IEntityServices)value).RealId;
                    }
                    else
                        this._ParentBusinessEventId = (new Nullable<int>());
                    this.SendPropertyChanged("BusinessEvent");
                    this.ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Private navigation to the gain/loss account; its setter mirrors the account's `RealId`
        /// into `_GainLossAccountId`, or null when the account is cleared.
        /// </summary>
        [Mapped]
        private Account GainLossAccount
        {
            get
            {
                if (_LazyLoader != null) _LazyLoader.Load(this, "GainLossAccount");
                if ((_LoadInvoker != null)) _LoadInvoker.Invoke(this._GainLossAccount);
                return this._GainLossAccount;
            }

            set
            {
                if ((this._GainLossAccount != value))
                {

                    this.SendPropertyChanging();
                    this._GainLossAccount = value;
                    this.SendPropertyChanged("GainLossAccount");
                    if ((value == null))
                        this._GainLossAccountId = (new Nullable<int>());
                    else
                        this._GainLossAccountId = ((IEntityServices)value).RealId;
                    this.ForceDetectChanges();
                }
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // `_amount` is not serialized, so the adapter is rebuilt here after deserialization.
            this.InitializeAmount();
        }

        [NonSerialized]
        private IMutableAmount _amount;

        IMutableAmount IAmountsLine.Amount
        {
            get
            {
                if (_amount == null)
                    this.InitializeAmount();
                // Created on first read if missing, so the adapter always exists once requested.
                return _amount;
            }
        }

        private void InitializeAmount()
        {
            // The adapter holds no value of its own: reads go to `Amount.Value` and writes go
            // through the `Amount` setter, with its notifications.
            _amount = new MutableAmount(
                () => this.Amount.Value,
                v => this.Amount = v
            );
        }

        #endregion

        int? ISettlePurchaseReturnEventLineBase.AccountId
        {
            // Both interface views of the account id read and write the same inherited
            // `AccountId`.
            get { return AccountId; }
            set { AccountId = value; }
        }

        int? IFinanceLine.AccountId
        {
            get { return AccountId; }
            set { AccountId = value; }
        }

        #region Copy

        protected SettlePurchaseReturnEventLineBase(SettlePurchaseReturnEventLineBase source) : this()
        {
            // `this()` runs first, so the copy has type 82, a zero amount and its handler before
            // `Copy` runs.
            this.Copy(source);
        }

        protected void Copy(SettlePurchaseReturnEventLineBase other)
        {
            base.Copy(other);
        }

        #endregion

        #region Clone

        public virtual ISAPISettlePurchaseReturnEventLineBase Clone()
        {
            return new SettlePurchaseReturnEventLineBase(this);
        }

        #endregion

        #region Add and Remove Methods

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
        }

        #endregion

        #region Public interface

        public virtual ISAPISettlePurchaseReturnEventLineBase CreateDuplicate()
        {
            // Starts from a fresh line with no parent event, then copies this line's value-type
            // members onto it.
            var newLine = new SettlePurchaseReturnEventLineBase();
            LinqEntityCopier.CopyValueTypes(newLine, this);
            return newLine;
        }

        public void Reverse()
        {
            // Each amount is negated, with null staying null; e.g. an amount of 25 becomes -25.
            // Going through the setters means the gain/loss precision check and change
            // notifications still apply.
            Amount = Amount.HasValue ? -Amount.Value : null;
            AmountForeign = AmountForeign.HasValue ? -AmountForeign.Value : null;
            GainLossAmount = GainLossAmount.HasValue ? -GainLossAmount.Value : null;
        }

        #endregion
        
    }
}
