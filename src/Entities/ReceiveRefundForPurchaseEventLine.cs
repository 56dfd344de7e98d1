/*
 * Represents one stored line of a refund-receipt event that links a refund to a purchase event,
 * with an optional gain/loss account and gain/loss amount. Each mapped scalar id has a matching
 * navigation property. Setting a navigation also writes its id field. The mapped setters act only
 * when the value changes: they raise changing and changed notifications and then call
 * ForceDetectChanges. Interface callers reach the line's amount through a MutableAmount wrapper
 * over the base Amount, which is built lazily and rebuilt after deserialization. A line can be
 * cloned, duplicated by value copy, reversed by negating its amounts, or built from a dynamic
 * record.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// The class carries two parent references: BusinessEvent, which is mapped and keeps the
    /// parent's BusinessEventLine collection and ParentBusinessEventId in step, and Parent, a plain
    /// field used through ILine. Setting one does not touch the other.
    /// </summary>
    [Serializable]
    public class ReceiveRefundForPurchaseEventLine : BusinessEventLine, ISAPIReceiveRefundForPurchaseEventLine, IReceiveRefundForPurchaseEventLine, IBusinessEventLineToTransactionEvent, IGainLossInfoProvider, ILine<ReceiveRefundEvent>, ICloneable<ReceiveRefundForPurchaseEventLine>
    {
        // ReSharper disable InconsistentNaming
        [NonSerialized]
        public static int ReceiveRefundForPurchaseEventLine_TypeId = 60;
        // ReSharper restore InconsistentNaming
                
        private int? _ParentBusinessEventId;
        private int? _PurchaseEventId;
        private int? _GainLossAccountId;
        private decimal? _GainLossAmount;

        /// <summary>
        /// The purchase navigation is excluded from serialization, but _PurchaseEventId is kept, so
        /// a deserialized line still carries the purchase id.
        /// </summary>
        [NonSerialized]
        private PurchaseEvent _PurchaseEvent;

        /// <summary>
        /// Unlike the purchase and account navigations, the parent event reference has no
        /// NonSerialized attribute, so it is serialized with the line.
        /// </summary>
        private ReceiveRefundEvent _BusinessEvent;

        [NonSerialized]
        private Account _GainLossAccount;
        private ReceiveRefundEvent _parent;
        /// <summary>
        /// The wrapper holds lambdas bound to this instance, so it is not serialized and is rebuilt
        /// in OnDeserialized.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _amount;

        /// <summary>
        /// New lines start with an Amount of zero rather than null, which keeps the wrapper
        /// getter's base.Amount.Value from throwing on a fresh line.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
            Amount = new decimal?(default(decimal));
        }
        
        public ReceiveRefundForPurchaseEventLine()
        {
            _PurchaseEvent = null;
            _BusinessEvent = null;
            _GainLossAccount = null;
            // Matches ReceiveRefundForPurchaseEventLine_TypeId.
            _Type = 60;
            OnCreated();
        }
        
        /// <summary>
        /// Chaining to this() sets the type and the zero amount before the loader services are
        /// stored.
        /// </summary>
        public ReceiveRefundForPurchaseEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("ParentBusinessEventId")]
        public int? ParentBusinessEventId
        {
            get { return _ParentBusinessEventId; }
            set
            {
                if (_ParentBusinessEventId != value)
                {
                    SendPropertyChanging();
                    _ParentBusinessEventId = value;
                    SendPropertyChanged("ParentBusinessEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("PurchaseEventId")]
        public int? PurchaseEventId
        {
            get { return _PurchaseEventId; }
            set
            {
                if (_PurchaseEventId != value)
                {
                    SendPropertyChanging();
                    _PurchaseEventId = value;
                    SendPropertyChanged("PurchaseEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("GainLossAccountId")]
        public int? GainLossAccountId
        {
            get { return _GainLossAccountId; }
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

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("GainLossAmount")]
        public decimal? GainLossAmount
        {
            get { return _GainLossAmount; }
            set
            {
                if (_GainLossAmount != value)
                {
                    // Only a non-null value is checked. It must fit SQL decimal(19,6), which
                    // allows 13 integer digits, so 10,000,000,000,000 is rejected. The converted
                    // result is thrown away and the field stays unchanged when the check fails.
                    if (value != null)
                    {
                        try
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DecimalValueTooBigForDataType, ex);
                        }
                    }
                    SendPropertyChanging();
                    _GainLossAmount = value;
                    SendPropertyChanged("GainLossAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        private PurchaseEvent PurchaseEvent
        {
            get
            {
                // The lazy loader fills _PurchaseEvent by navigation name first, then the load
                // invoker is handed whatever was loaded. Either service may be absent.
                _LazyLoader?.Load(this, "PurchaseEvent");
                _LoadInvoker?.Invoke(_PurchaseEvent);
                return _PurchaseEvent;
            }
            set
            {
                if (!ReferenceEquals(_PurchaseEvent, value))
                {
                    SendPropertyChanging();
                    _PurchaseEvent = value;
                    SendPropertyChanged("PurchaseEvent");
                    if (value != null)
                    {
                        // The id field is written directly rather than through PurchaseEventId, so
                        // no separate notification is raised for the id. Handlers of the
                        // PurchaseEvent change above still see the previous id.
                        _PurchaseEventId = ((IEntityServices) value).RealId;
                    }
                    else
                    {
                        _PurchaseEventId = null;
                    }
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public ReceiveRefundEvent BusinessEvent
        {
            get
            {
                _LazyLoader?.Load(this, "BusinessEvent");
                _LoadInvoker?.Invoke(_BusinessEvent);
                return _BusinessEvent;
            }
            set
            {
                var newParentValue = value;
                if (!ReferenceEquals(_BusinessEvent, newParentValue))
                {
                    SendPropertyChanging();
                    var oldParentValue = _BusinessEvent;
                    // The field is cleared before Remove, so if Remove re-enters this setter with
                    // null, the reference check finds no change and returns.
                    if (oldParentValue != null)
                    {
                        _BusinessEvent = null;
                        oldParentValue.BusinessEventLine.Remove(this);
                    }
                    _BusinessEvent = newParentValue; 
                    if (value != null)
                    {
                        // The line joins the new parent's BusinessEventLine collection and takes
                        // its RealId. The changed notification fires only after the whole switch,
                        // unlike the purchase and account setters.
                        value.BusinessEventLine.Add(this);
                        _ParentBusinessEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ParentBusinessEventId = null;
                    }
                    SendPropertyChanged("BusinessEvent");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        private Account GainLossAccount
        {
            get
            {
                _LazyLoader?.Load(this, "GainLossAccount");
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
                        // Same pattern as PurchaseEvent: the id field tracks the navigation's
                        // RealId, or null when the account is cleared.
                        _GainLossAccountId = ((IEntityServices) value).RealId;
                    }
                    else
                    {
                        _GainLossAccountId = null;
                    }
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Copy hands the work to base.Copy, so fields declared in this class start from the
        /// parameterless constructor's defaults.
        /// </summary>
        protected ReceiveRefundForPurchaseEventLine(ReceiveRefundForPurchaseEventLine source) : this()
        {
            Copy(source);
        }
        
        protected void Copy(ReceiveRefundForPurchaseEventLine other)
        {
            base.Copy(other);
        }

        IMutableAmount IReceiveRefundForPurchaseEventLine.Amount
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
            // Reading through the wrapper uses base.Amount.Value, so it throws
            // InvalidOperationException while the base Amount is null. Writing goes straight to
            // the base Amount property.
            this._amount = new MutableAmount
                (
                    getter: () => base.Amount.Value,
                    setter: _v => base.Amount = _v
                );
        }

        /// <summary>
        /// The wrapper is rebuilt so that its lambdas refer to the deserialized instance.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeAmount();
        }

        /// <summary>
        /// IAmountsLine shares the same lazily built wrapper as IReceiveRefundForPurchaseEventLine.
        /// </summary>
        IMutableAmount IAmountsLine.Amount
        {
            get { return ((IReceiveRefundForPurchaseEventLine)this).Amount; }
        }
        
        int? IReceiveRefundForPurchaseEventLine.AccountId
        {
            get { return AccountId; }
            set { AccountId = value; }
        }

        /// <summary>
        /// Both explicit AccountId members read and write the single base AccountId.
        /// </summary>
        int? IFinanceLine.AccountId
        {
            get { return AccountId; }
            set { AccountId = value; }
        }

        public ISAPIReceiveRefundForPurchaseEventLine Clone()
        {
            return new ReceiveRefundForPurchaseEventLine(this);
        }

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            return base.GetListForAttach();
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            return base.GetChangeListForDelete();
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return base.GetChangeListForUpdate();
        }

        /// <summary>
        /// Unlike Clone, this starts from a fresh line and lets LinqEntityCopier copy values from
        /// this line into it, instead of using the copy constructor.
        /// </summary>
        public ISAPIReceiveRefundForPurchaseEventLine CreateDuplicate()
        {                        
            var result = new ReceiveRefundForPurchaseEventLine();            
            DataAccessLayer.Utilities.LinqEntityCopier.CopyValueTypes(result, this, false);            
            return result;
        }

        /// <summary>
        /// All three amounts change sign, and null stays null. For example, Amount 150,
        /// AmountForeign 20 and GainLossAmount -2.5 become -150, -20 and 2.5. A zero gain/loss
        /// negates to zero, so its setter sees no change and raises nothing.
        /// </summary>
        public void Reverse()
        {
            this.Amount = -this.Amount;
            this.AmountForeign = -this.AmountForeign;
            this.GainLossAmount = -this.GainLossAmount;
        }

        [MapPropertyFrom("PurchaseEventId")]
        int IReceiveRefundForPurchaseEventLine.PurchaseEventId
        {
            // Interface callers get a non-nullable id, so a line with no purchase throws
            // NULLValueNotSupported instead of returning a default.
            get
            {
                if (PurchaseEventId.HasValue)
                {
                    return PurchaseEventId.Value;
                }
                throw new HuxleyApplicationException(ExceptionCodes.NULLValueNotSupported, GetType().ToString() + ": IReceiveRefundForPurchaseEventLine.PurchaseEventId Property");
            }
            set { PurchaseEventId = value; }
        }

        /// <summary>
        /// The transaction event for this line is its purchase event: the getter reads and the
        /// setter writes PurchaseEventId.
        /// </summary>
        int IBusinessEventLineToTransactionEvent.TransactionEventId
        {
            get
            {
                if (PurchaseEventId.HasValue)
                {
                    return PurchaseEventId.Value;
                }
                throw new HuxleyApplicationException(ExceptionCodes.NULLValueNotSupported, GetType().ToString() + ": IReceiveRefundForPurchaseEventLine.PurchaseEventId Property");
            }
            set { PurchaseEventId = value; }
        }

        ILineCollection ILine.Parent
        {
            get { return Parent; }
            // A null value passes the cast. Any value that is not a ReceiveRefundEvent throws
            // InvalidCastException.
            set { Parent = (ReceiveRefundEvent)value; }
        }

        public ReceiveRefundEvent Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// This goes through the public Clone and casts its ISAPI result to ILine.
        /// </summary>
        ILine ICloneable<ILine>.Clone()
        {
            return (ILine)Clone();
        }

        ReceiveRefundForPurchaseEventLine ICloneable<ReceiveRefundForPurchaseEventLine>.Clone()
        {
            return new ReceiveRefundForPurchaseEventLine(this);
        }

        /// <summary>
        /// The base fills the common fields. The two ids are then written to backing fields, so no
        /// notifications or change detection happen and the navigations stay null. A dynamic value
        /// that cannot convert to int? fails at run time.
        /// </summary>
        public static ReceiveRefundForPurchaseEventLine CreateFromDynamic(dynamic eventLineDynamic, TaxTransaction taxTransaction)
        {
            var eventLine = new ReceiveRefundForPurchaseEventLine();
            BusinessEventLine.CreateFromDynamic(eventLine, eventLineDynamic, taxTransaction);

            eventLine._PurchaseEventId = eventLineDynamic.PurchaseEventId;
            eventLine._ParentBusinessEventId = eventLineDynamic.ParentBusinessEventId;

            return eventLine;
        }

        /// <summary>
        /// Only the backing field is set. The parent's collection, ParentBusinessEventId and
        /// notifications are left alone, unlike with the BusinessEvent setter.
        /// </summary>
        public void UpdateParent(ReceiveRefundEvent evt)
        {
            var newParentValue = evt;
            
            _BusinessEvent = newParentValue;
        }        
    }
}
