/*
 * Represents one line of a pay/refund event that links the payment or refund to a sale event and
 * can carry a gain/loss account and amount. Each mapped setter raises the changing notice, writes
 * the field, raises the changed notice and then forces change detection. The navigation setters
 * also rewrite the matching id field from the related entity's RealId, and BusinessEvent also
 * keeps the parent's BusinessEventLine collection in step. Lazy loading goes through the injected
 * loader and invoker, which stay null when the parameterless constructor is used. Clones copy the
 * base fields plus the sale id and gain/loss values, but not the navigation fields declared here.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.Lines;
using API = VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.ValidationFramework;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Amount and AccountId are inherited members; the explicit interface members further down
    /// forward to them, so every interface view reads and writes the same values.
    /// </summary>
    [Serializable()]
    public class PayRefundForSaleEventLine : BusinessEventLine, ISAPIPayRefundForSaleEventLine, IEquatable<IDomainObject>, IPayRefundForSaleEventLine, IBusinessEventLineToTransactionEvent, VALNEVIK.Huxley.API.Entities.IGainLossInfoProvider, ICloneable<ISAPIPayRefundForSaleEventLine>, IFinanceLine, IDescriptionLine, IAmountsLine, ILine<PayRefundEvent>, ILine, ICloneable<ILine>, ICloneable<PayRefundForSaleEventLine>
    {
        /// <summary>
        /// The parameterless constructor writes this id into _Type, so every instance records this
        /// line kind.
        /// </summary>
        [NonSerialized()]
        public static new int PayRefundForSaleEventLine_TypeId = 45;

        /// <summary>
        /// The handler is subscribed before Amount is set to zero, so that first assignment already
        /// passes through OnPropertyChangedEvent if Amount raises PropertyChanged.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
            this.Amount = default(decimal);
        }

#region Member Variables

        private int? _ParentBusinessEventId;
        private int? _SaleEventId;
        private int? _GainLossAccountId;
        private decimal? _GainLossAmount;
        /// <summary>
        /// The sale and gain/loss account references are skipped by serialization while their id
        /// fields are kept, so a deserialized line holds the foreign keys but not those objects.
        /// </summary>
        [NonSerialized()]
        private SaleEvent _SaleEvent;
        private PayRefundEvent _BusinessEvent;
        [NonSerialized()]
        private Account _GainLossAccount;
        /// <summary>
        /// Kept apart from _BusinessEvent; Parent reads and writes only this field and touches
        /// neither the event's line collection nor ParentBusinessEventId.
        /// </summary>
        private PayRefundEvent _parent;
        /// <summary>
        /// Not serialized; OnDeserialized rebuilds it after deserialization.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _amount;

#endregion

        public PayRefundForSaleEventLine()
            : base()
        {
            this._SaleEvent = null;
            this._BusinessEvent = null;
            this._GainLossAccount = null;
            _Type = PayRefundForSaleEventLine_TypeId;
            OnCreated();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the type id, null navigations and
        /// handler are in place before the loader and invoker are stored.
        /// </summary>
        public PayRefundForSaleEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [Mapped()]
        [Column("ParentBusinessEventId")]
        public int? ParentBusinessEventId
        {
            get
            {
                return _ParentBusinessEventId;
            }
            set
            {
                // An equal value returns early, so no notices or change detection happen for a
                // no-op assignment.
                if (_ParentBusinessEventId != value)
                {
                    SendPropertyChanging();
                    _ParentBusinessEventId = value;
                    SendPropertyChanged("ParentBusinessEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped()]
        [Column("SaleEventId")]
        public int? SaleEventId
        {
            get
            {
                return _SaleEventId;
            }
            set
            {
                if (_SaleEventId != value)
                {
                    SendPropertyChanging();
                    _SaleEventId = value;
                    SendPropertyChanged("SaleEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped()]
        [Column("GainLossAccountId")]
        public int? GainLossAccountId
        {
            get
            {
                return _GainLossAccountId;
            }
            set
            {
                if (_GainLossAccountId != value)
                {
                    SendPropertyChanging();
                    _GainLossAccountId = value;
                    SendPropertyChanged("GainLossAccountId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped()]
        [Column("GainLossAmount")]
        public decimal? GainLossAmount
        {
            get
            {
                return _GainLossAmount;
            }
            set
            {
                if (_GainLossAmount != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            // The converted result is discarded; this only checks that the value
                            // fits decimal(19,6), e.g. a value with 14 digits before the point
                            // throws. Extra decimal places are stored as given. The rethrow
                            // happens before any notice, so the field keeps its old value.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.LoadValue_ConversionError, ex);
                        }
                    }
                    SendPropertyChanging();
                    _GainLossAmount = value;
                    SendPropertyChanged("GainLossAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped()]
        private SaleEvent SaleEvent
        {
            get
            {
                // The loader is asked to fill the reference first, then the invoker receives the
                // current value before it is returned.
                this._LazyLoader?.Load(this, "SaleEvent");
                _LoadInvoker?.Invoke(_SaleEvent);
                return _SaleEvent;
            }
            set
            {
                // The id is updated after the changed notice, so handlers of that notice still see
                // the old SaleEventId. It is written to the field directly, so no SaleEventId
                // notice is raised.
                if (!ReferenceEquals(_SaleEvent, value))
                {
                    SendPropertyChanging();
                    _SaleEvent = value;
                    SendPropertyChanged("SaleEvent");
                    if (value != null)
                    {
                        _SaleEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _SaleEventId = default(int?);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped()]
        public PayRefundEvent BusinessEvent
        {
            get
            {
                this._LazyLoader?.Load(this, "BusinessEvent");
                _LoadInvoker?.Invoke(_BusinessEvent);
                return _BusinessEvent;
            }
            set
            {
                // This local shadows the _parent field; it holds the old BusinessEvent, not
                // Parent.
                PayRefundEvent _parent = this._BusinessEvent;
                if (!ReferenceEquals(_parent, value))
                {
                    SendPropertyChanging();
                    if (_parent != null)
                    {
                        // The field is cleared before Remove, so while the removal runs this line
                        // already reports no business event.
                        _BusinessEvent = null;
                        _parent.BusinessEventLine.Remove(this);
                    }

                    this._BusinessEvent = value;
                    if (value != null)
                    {
                        // The line joins the new event's collection and takes its id before the
                        // changed notice, so handlers see the collection, reference and id all
                        // updated.
                        value.BusinessEventLine.Add(this);
                        _ParentBusinessEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ParentBusinessEventId = default(int?);
                    }
                    SendPropertyChanged("BusinessEvent");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped()]
        private Account GainLossAccount
        {
            get
            {
                this._LazyLoader?.Load(this, "GainLossAccount");
                _LoadInvoker?.Invoke(_GainLossAccount);
                return _GainLossAccount;
            }
            set
            {
                if (!ReferenceEquals(_GainLossAccount, value))
                {
                    SendPropertyChanging();
                    _GainLossAccount = value;
                    SendPropertyChanged("GainLossAccount");
                    if (value != null)
                    {
                        _GainLossAccountId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _GainLossAccountId = default(int?);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        protected PayRefundForSaleEventLine(PayRefundForSaleEventLine source)
            : this()
        {
            // Copy runs the base copy, then copies the sale link and gain/loss values declared here.
            Copy(source);
        }

        /// <summary>
        /// Only id and amount fields are copied; the navigation fields stay null from this(), so a
        /// copy refers to its sale and gain/loss account by id alone.
        /// </summary>
        protected void Copy(PayRefundForSaleEventLine other)
        {
            base.Copy(other);
            _SaleEventId = other._SaleEventId;
            _GainLossAccountId = other._GainLossAccountId;
            _GainLossAmount = other._GainLossAmount;
        }

        /// <summary>
        /// Unlike Clone, this does not run Copy; the new line gets whatever the shared copier
        /// transfers, with the flag passed as false.
        /// </summary>
        public ISAPIPayRefundForSaleEventLine CreateDuplicate()
        { 
            var p = new PayRefundForSaleEventLine();
            VALNEVIK.Huxley.DataAccessLayer.Utilities.LinqEntityCopier.CopyValueTypes(p, this, false);
            return p;
        }

        /// <summary>
        /// Records the amount as loaded, with a null Amount stored as 0.
        /// </summary>
        public override void OnLoaded()
        {
            base.OnLoaded();

            FirstLoadedLineAmount = Amount.GetValueOrDefault();
        }

        public new ISAPIPayRefundForSaleEventLine Clone()
        {
            return new PayRefundForSaleEventLine(this);
        }

        /// <summary>
        /// Each amount is negated and null stays null, e.g. Amount 120.50 becomes -120.50 and
        /// GainLossAmount 3.25 becomes -3.25. The writes go through the setters, so notices and the
        /// precision check apply.
        /// </summary>
        public void Reverse()
        {
            Amount = Amount == null ? (decimal?) null : -Amount.GetValueOrDefault();
            AmountForeign = AmountForeign == null ? (decimal?)null : -AmountForeign.GetValueOrDefault();
            GainLossAmount = GainLossAmount == null ? (decimal?)null : -GainLossAmount.GetValueOrDefault();
        }

        IMutableAmount IPayRefundForSaleEventLine.Amount
        { 
            get
            {
                // Created on first use because the field is not serialized and may be null.
                if (_amount == null)
                {
                    InitializeAmount();
                }
                return _amount;
            }
        }

        private void InitializeAmount()
        {
            // Reads use Amount.Value, so reading through the wrapper throws
            // InvalidOperationException while Amount is null. Writes go through the Amount setter.
            _amount = new Utilities.MutableAmount(() => Amount.Value, _v => Amount = _v);
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeAmount();
        }

        /// <summary>
        /// Returns the same wrapper instance as the IPayRefundForSaleEventLine view.
        /// </summary>
        IMutableAmount IAmountsLine.Amount
        {
            get { return ((IPayRefundForSaleEventLine) this).Amount; }
        }

        int? IPayRefundForSaleEventLine.AccountId
        {
            get { return AccountId; }
            set { AccountId = value; }
        }

        int? IFinanceLine.AccountId
        {
            get { return AccountId; }
            set { AccountId = value; }
        }

        public decimal FirstLoadedLineAmount { get; set; }

        ILine ICloneable<ILine>.Clone()
        {
            return (ILine)Clone();
        }

        /// <summary>
        /// The setter casts, so a collection that is not a PayRefundEvent throws
        /// InvalidCastException, while null is accepted.
        /// </summary>
        ILineCollection ILine.Parent
        {
            get
            {
                return Parent;
            }
            set
            {
                Parent = (PayRefundEvent) value;
            }
        }

        /// <summary>
        /// Plain storage: setting it does not change BusinessEvent, ParentBusinessEventId or any
        /// collection.
        /// </summary>
        public PayRefundEvent Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Same copy constructor as the public Clone, typed as the concrete class.
        /// </summary>
        PayRefundForSaleEventLine ICloneable<PayRefundForSaleEventLine>.Clone()
        {
            return new PayRefundForSaleEventLine(this);
        }

        internal static PayRefundForSaleEventLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
        {
            var p = new PayRefundForSaleEventLine();
            // Filled as a sale line is: the parent event id, then the shared line fields.
            p._ParentBusinessEventId = businessEventLine.ParentBusinessEventId;
            // The remaining shared line fields are filled by the base helper, which also receives
            // the tax transaction.
            BusinessEventLine.CreateFromDynamic(p, businessEventLine, taxTransaction);
            return p;
        }

        /// <summary>
        /// The transaction event here is the sale event. The getter throws
        /// HuxleyApplicationException when SaleEventId is null. The setter goes through
        /// SaleEventId, so its notices and change detection apply.
        /// </summary>
        int IBusinessEventLineToTransactionEvent.TransactionEventId
        {
            get
            { 
                if (SaleEventId != null)
                {
                    return SaleEventId.Value;
                }
                throw new HuxleyApplicationException(ExceptionCodes.Msg_Domain_Value_missing, this.GetType() + ": IPayRefundForSaleEventLine.SaleEventId Property");
            }
            set
            {
                SaleEventId = value;
            }
        }
    }
}
