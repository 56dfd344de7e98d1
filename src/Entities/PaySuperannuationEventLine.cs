/*
 * Represents one superannuation line of a pay superannuation event as an Entity Framework Core
 * entity with lazy-loaded references. Scalar id properties and private navigation properties keep
 * each other in step: setting a navigation copies the related entity's RealId into the matching id
 * field. Every setter raises a changing notification, assigns, raises a changed notification and
 * then forces change detection. Interface callers reach Amount through a mutable-amount wrapper
 * that is built lazily over the base Amount and rebuilt after deserialization. Clones go through
 * the copy constructor, which runs the default constructor before Copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Attributes;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Core;
using System.Data.SqlClient;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Superannuation line on a Pay Superannuation event
    /// </summary>
    [Serializable()]
    public class PaySuperannuationEventLine : BusinessEventLine, ILine<PaySuperannuationEvent>, ISAPIPaySuperannuationEventLine, IPaySuperannuationEventLine, ICloneable<PaySuperannuationEventLine>
    {
        /// <summary>
        /// Backing fields for the mapped id columns. The navigation fields below are NonSerialized,
        /// so a serialized line keeps these ids but not the loaded related objects.
        /// </summary>
        int? _ParentBusinessEventId;
        int _SuperannuationFundId;
        int _EmployeePaymentEventId;
        int _EmployeePaymentEventLineId;

        [NonSerialized]
        EmployeePaymentEvent _EmployeePaymentEvent;

        [NonSerialized]
        SuperannuationFund _SuperannuationFund;

        [NonSerialized]
        EmployeePaymentEventLineBase _EmployeePaymentEventLine;

        /// <summary>
        /// Unlike the other navigation fields, this one has no NonSerialized attribute, so the
        /// parent event is serialized with the line.
        /// </summary>
        PaySuperannuationEvent _PaySuperannuationEvent;

        /// <summary>
        /// Not serialized; InitializeAmount rebuilds it on first use and after deserialization.
        /// </summary>
        [NonSerialized]
        IMutableAmount _amount;


        /// <summary>
        /// Amount is set to zero before the wrapper is built, so the wrapper's getter, which reads
        /// Amount.Value, works on a fresh line instead of throwing on a null value.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;

            Amount = new decimal?(default(decimal));

            InitializeAmount();
        }

        /// <summary>
        /// Default constructor. Sets lazy loaded properties back to null
        /// </summary>
        public PaySuperannuationEventLine()
        {
            // All navigation fields start empty, so nothing is loaded until the lazy loader fills
            // them on first access.
            _EmployeePaymentEvent = (EmployeePaymentEvent)null;
            _SuperannuationFund = (SuperannuationFund)null;
            _EmployeePaymentEventLine = (EmployeePaymentEventLineBase)null;
            _PaySuperannuationEvent = null;


            // Same value as the static PaySuperannuationEventLine_TypeId at the end of the class.
            _Type = 69;
            OnCreated();
        }

        /// <summary>
        /// A constructor used by the ORM framework to construct this object.
        /// </summary>
        /// <param name="lazyLoader"></param>
        public PaySuperannuationEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // Chaining to the default constructor first puts the event handler and zero Amount in
            // place before the loader is stored. Without a loader, as with the default
            // constructor, the navigation getters just return their fields.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [Mapped]
        [Column("ParentBusinessEventId")]
        public int? ParentBusinessEventId
        {
            get { return this._ParentBusinessEventId; }
            set
            {
                // An unchanged value returns early, so no notifications or change detection happen
                // for no-op assignments.
                if (_ParentBusinessEventId == value)
                    return;

                SendPropertyChanging();
                _ParentBusinessEventId = value;
                SendPropertyChanged("ParentBusinessEventId");
                ((IEntityServices)this).ForceDetectChanges();

            }
        }

        [Mapped]
        [Column("SuperannuationFundId")]
        public int SuperannuationFundId
        {
            get { return this._SuperannuationFundId; }
            set
            {
                if (_SuperannuationFundId == value)
                    return;
                SendPropertyChanging();
                _SuperannuationFundId = value;
                SendPropertyChanged("SuperannuationFundId");
                ((IEntityServices)this).ForceDetectChanges();

            }
        }

        [Mapped]
        [Column("EmployeePaymentEventId")]
        public int EmployeePaymentEventId
        {
            get { return _EmployeePaymentEventId; }
            set
            {
                if (_EmployeePaymentEventId == value)
                    return;

                SendPropertyChanging();
                _EmployeePaymentEventId = value;
                SendPropertyChanged("EmployeePaymentEventId");
                ((IEntityServices)this).ForceDetectChanges();

            }
        }

        [Mapped]
        [Column("EmployeePaymentEventLineId")]
        public int EmployeePaymentEventLineId
        {
            get { return _EmployeePaymentEventLineId; }
            set
            {
                if (_EmployeePaymentEventLineId == value)
                    return;

                SendPropertyChanging();
                _EmployeePaymentEventLineId = value;
                SendPropertyChanged("EmployeePaymentEventLineId");
                ((IEntityServices)this).ForceDetectChanges();

            }
        }

        /// <summary>
        /// The getter asks the lazy loader to load the reference, passes the field to the load
        /// invoker, then returns it.
        /// </summary>
        [Mapped]
        private EmployeePaymentEvent EmployeePaymentEvent
        {
            get { this._LazyLoader?.Load((object)this, "EmployeePaymentEvent"); _LoadInvoker?.Invoke(_EmployeePaymentEvent); return _EmployeePaymentEvent; }
            set
            {
                if (_EmployeePaymentEvent == value)
                    return;

                SendPropertyChanging();
                _EmployeePaymentEvent = value;
                SendPropertyChanged("EmployeePaymentEvent");
                // The id field is written directly rather than through EmployeePaymentEventId, so
                // only this navigation's notifications fire; clearing the reference resets the id
                // to 0.
                if (value != null)
                {
                    _EmployeePaymentEventId = ((IEntityServices)value).RealId;
                }
                else
                {
                    _EmployeePaymentEventId = default(int);
                }
                ((IEntityServices)this).ForceDetectChanges();

            }
        }

        [Mapped]
        private SuperannuationFund SuperannuationFund
        {
            get
            {
                this._LazyLoader?.Load((object)this, "SuperannuationFund");
                _LoadInvoker?.Invoke(_SuperannuationFund); return _SuperannuationFund;
            }
            set
            {
                if (_SuperannuationFund == value)
                    return;

            SendPropertyChanging();
                _SuperannuationFund = value;
                SendPropertyChanged("SuperannuationFund");
                if (value != null)
                {
                    // Same pattern as EmployeePaymentEvent: the fund's RealId becomes
                    // SuperannuationFundId, or 0 when the fund is cleared.
                    _SuperannuationFundId = ((IEntityServices)value).RealId;
                }
                else
                {
                    _SuperannuationFundId = default(int);
                }
                ((IEntityServices)this).ForceDetectChanges();

            }
        }
        [Mapped]
        private EmployeePaymentEventLineBase EmployeePaymentEventLine
        {
            get
            {
                this._LazyLoader?.Load((object)this, "EmployeePaymentEventLine");
                _LoadInvoker?.Invoke(_EmployeePaymentEventLine); return _EmployeePaymentEventLine;
            }
            set
            {
                if (_EmployeePaymentEventLine == value)
                    return;

                SendPropertyChanging();
                _EmployeePaymentEventLine = value;
                SendPropertyChanged("EmployeePaymentEventLine");
                if (value != null)
                {
                    // The line's RealId becomes EmployeePaymentEventLineId, or 0 when the
                    // reference is cleared.
                    _EmployeePaymentEventLineId = ((IEntityServices)value).RealId;
                }
                else
                {
                    _EmployeePaymentEventLineId = default(int);
                }
                ((IEntityServices)this).ForceDetectChanges();

            }
        }

        [Mapped]
        public PaySuperannuationEvent PaySuperannuationEvent
        {
            get { this._LazyLoader?.Load((object)this, "PaySuperannuationEvent"); _LoadInvoker?.Invoke(_PaySuperannuationEvent); return _PaySuperannuationEvent; }
            set
            {
                // Keeps both sides of the association consistent. For example, moving a line from
                // event A to event B removes it from A's PaySuperannuationEventLine collection,
                // adds it to B's, and sets ParentBusinessEventId to B's RealId. The changed
                // notification is sent only after both collections are updated.
                var oldValue = _PaySuperannuationEvent;
                if (oldValue == value)
                    return;

                SendPropertyChanging();
                if (oldValue != null)
                {
                    // The back reference is cleared before the line is removed from the old
                    // parent's collection.
                    _PaySuperannuationEvent = null;
                    oldValue.PaySuperannuationEventLine.Remove(this);
                }
                _PaySuperannuationEvent = value;
                if (value != null)
                {
                    value.PaySuperannuationEventLine.Add(this);
                    _ParentBusinessEventId = ((IEntityServices)value).RealId;
                }
                else
                {
                    // With no parent the id becomes null, unlike the other ids, which fall back to
                    // 0.
                    _ParentBusinessEventId = default(int?);
                }
                SendPropertyChanged("PaySuperannuationEvent");
                ((IEntityServices)this).ForceDetectChanges();

            }
        }
        /// <summary>
        /// Id is read-only here and always reports RecordID.
        /// </summary>
        public override int Id { get { return this.RecordID; } }

        /// <summary>
        /// Copy constructor to be used within the PaySuperannuationEventLine class only
        /// </summary>
        /// <param name="source"></param>
        protected PaySuperannuationEventLine(PaySuperannuationEventLine source)
            : this()
        {
            Copy(source);
        }


        /// <summary>
        /// Clone as ISAPIPaySuperannuationEventLine
        /// </summary>
        /// <returns></returns>
        public ISAPIPaySuperannuationEventLine Clone()
        {
            // Returns a new line filled by Copy through the copy constructor.
            return new PaySuperannuationEventLine(this);
        }

        void ISAPIPaySuperannuationEventLine.Reverse()
        {
            // Negates the stored amount, e.g. 12.50 becomes -12.50; a null Amount stays null under
            // lifted negation.
            Amount = -Amount;
        }


        /// <summary>
        /// These explicit members forward to the public properties, so interface writes also raise
        /// notifications and force change detection.
        /// </summary>
        int IPaySuperannuationEventLine.EmployeePaymentEventId { get => EmployeePaymentEventId; set => EmployeePaymentEventId = value; }
        int IPaySuperannuationEventLine.EmployeePaymentEventLineId { get => EmployeePaymentEventLineId; set => EmployeePaymentEventLineId = value; }
        int IPaySuperannuationEventLine.SuperannuationFundId { get => SuperannuationFundId; set => SuperannuationFundId = value; }

        /// <summary>
        /// Mapping the IPaySuperannuationEventLine versions of AccountId and Amount.
        /// </summary>
        [MapPropertyFrom("AccountId")]
        int IPaySuperannuationEventLine.AccountId
        {
            get
            {
                // Expects AccountId to be set; a null AccountId makes Value throw
                // InvalidOperationException.
                return AccountId.Value;
            }
            set
            {
                AccountId = value;
            }
        }


        [MapPropertyFrom("Amount")]
        IMutableAmount IPaySuperannuationEventLine.Amount
        {
            get
            {
                // The getter calls InitializeAmount first, so if the setter stored null, a fresh
                // wrapper over this line's Amount is returned.
                InitializeAmount();
                return _amount;
            }
            set
            {
                // A wrapper assigned here replaces the built-in one and is used as given.
                _amount = value;
            }
        }

        /// <summary>
        /// Hides the base member with new, so a caller holding a base-typed reference reads the
        /// base value, not this property.
        /// </summary>
        public new bool IsReversal
        {
            get; set;
        }
        /// <summary>
        /// Plain auto-properties with no Mapped or Column attributes and no change notifications.
        /// </summary>
        public DateTime PayPeriodStart { get; set; }
        public DateTime PayPeriodEnd { get; set; }

        private void InitializeAmount()
        {
            if (_amount == null)
            {
                // The wrapper reads and writes Amount on every call, so it always reflects the
                // current value rather than a snapshot. Reading through it throws if Amount is
                // null.
                _amount = new Utilities.MutableAmount(
                    () =>
                    {
                        return Amount.Value;
                    },
                    _v =>
                    {
                        Amount = _v;
                    }
                );
            }
        }

        /// <summary>
        /// Binary deserialization runs no constructor, so the NonSerialized wrapper would otherwise
        /// stay null.
        /// </summary>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeAmount();
        }

        #region ILine Members

        ILine ICloneable<ILine>.Clone()
        {
            // Delegates to the public Clone and casts the result to ILine.
            return (ILine)Clone();
        }

        ILineCollection ILine.Parent
        {
            get { return Parent; }
            // The value must be a PaySuperannuationEvent, or the cast throws InvalidCastException.
            set { Parent = (PaySuperannuationEvent)value; }
        }

        /// <summary>
        /// This Parent field is separate from the PaySuperannuationEvent navigation: setting one
        /// does not change the other, and neither notifications nor change detection run here.
        /// </summary>
        PaySuperannuationEvent parent;
        public PaySuperannuationEvent Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }

        #endregion

        #region ICloneable<ILine> Members

        PaySuperannuationEventLine ICloneable<PaySuperannuationEventLine>.Clone()
        {
            // Same copy as the public Clone, typed as PaySuperannuationEventLine.
            return new PaySuperannuationEventLine(this);
        }

        #endregion

        /// <summary>
        /// Matches the _Type value set in the default constructor.
        /// </summary>
        [NonSerialized]
        public static int PaySuperannuationEventLine_TypeId = 69;
    }
}
