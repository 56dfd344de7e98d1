/*
 * Holds the persisted columns and navigation references of a purchase event entity, with change
 * tracking on each write. Each scalar mapped setter does nothing when the new value equals the old
 * one. Otherwise it raises the changing notification, stores the value, raises the changed
 * notification with the column name, and forces change detection. Navigation getters ask the
 * optional lazy loader and load invoker before returning the backing field, and navigation setters
 * keep the matching id field in step. The line collection is a notifying set whose add and remove
 * callbacks set or clear each line's BusinessEvent back-reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    partial class PurchaseEvent
    {
        #region Fields

        /// <summary>
        /// Backing fields for the mapped columns below. CreateFromDynamic writes them directly, so
        /// values set that way skip the setters' range checks, precision checks and notifications.
        /// </summary>
        private string _ReferenceForCard;
        private string _Comment;
        private int? _ShippingMethodId;
        private DateTime? _PromisedDate;
        private int? _TermsId;
        private string _Address;
        /// <summary>
        /// Holds a DocumentAction value as an int. OnCreated sets it to Print, and
        /// DocumentActionIntended casts it back to the enum.
        /// </summary>
        private int _DeliveryIntention;
        /// <summary>
        /// Holds the DocumentAction last performed. DocumentActionPerformed reads it and
        /// UpdateActionPerformed advances it.
        /// </summary>
        private int _DeliveryAction;
        /// <summary>
        /// Paid-to-date in local currency. PaidToDate wraps it as a mutable amount whose writes go
        /// back through the AppliedAmount setter.
        /// </summary>
        private decimal _AppliedAmount;
        private decimal _AppliedAmountForeign;
        private int? _SourcePurchaseQuoteId;
        private int? _SourcePurchaseOrderId;
        private int? _PurchaseOrigin;
        private bool? _IsDeposited;
        /// <summary>
        /// Backs DateClosed, which reads and writes this column without conversion.
        /// </summary>
        private DateTime? _CachedDateClosed;
        private bool? _TaxablePaymentsReporting;

        /// <summary>
        /// Serialization skips navigation fields marked NonSerialized. After deserialization they
        /// hold null until the lazy loader fills them on a read or a setter assigns them. _Term
        /// carries no such mark.
        /// </summary>
        [NonSerialized]
        private PurchaseQuote _PurchaseQuote;

        [NonSerialized]
        private PurchaseOrder _PurchaseOrder;

        [NonSerialized]
        private ShippingMethod _ShippingMethod;

        private Term _Term;
        /// <summary>
        /// Holds the lines. The constructor gives it a NotifyingHashSet wired to
        /// attach_BusinessEventLine and detach_BusinessEventLine.
        /// </summary>
        private ICollection<PurchaseEventLineBase> _BusinessEventLine;

        /// <summary>
        /// Cached Amount objects, built on first read by DiscountAmount, EffectiveTaxAmount and
        /// InclusiveAmount from delegates over the term and line totals.
        /// </summary>
        [NonSerialized]
        private IAmount _discountAmount;

        [NonSerialized]
        private IAmount _effectiveTaxAmount;

        /// <summary>
        /// Load-time snapshots taken by OnLoaded and again after deserialization. The getters in
        /// the interface members rebuild any that are still null on first read.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _firstLoadedAmount;

        [NonSerialized]
        private decimal _firstLoadedAmountForeign;

        [NonSerialized]
        private IMutableAmount _firstLoadedInclusiveAmount;

        [NonSerialized]
        private IAmount _firstLoadedTaxAmount;

        [NonSerialized]
        private decimal? _firstLoadedTaxAmountForeign;

        [NonSerialized]
        private IAmount _inclusiveAmount;

        /// <summary>
        /// Exposes BusinessEventLine as the typed Lines collection and handles line persistence. It
        /// reaches the lines and the dirty property names through delegates, which OnDeserialized
        /// points at the current instance again.
        /// </summary>
        private LineCollectionFacet<IPurchaseEventLineBase, ISAPIPurchaseEventLineBase, PurchaseEventLineBase> _lineCollectionFacet;

        [NonSerialized]
        private IMutableAmount _paidToDateAmount;

        /// <summary>
        /// Value-object form of Term. It is created on the first read of CreditTermsInternal, and
        /// the prepare-for-save methods copy it back into Term.
        /// </summary>
        private TermVO _termVO;
        private decimal _firstLoadedFreightAmount;
        /// <summary>
        /// Cached inclusive totals behind FirstLoadedInclusiveAmount and its foreign counterpart.
        /// Each is computed only while null, so rebuilding the wrapper keeps the earlier values.
        /// </summary>
        private decimal? _firstLoadedInclusiveAmountDecimal;
        private decimal? _firstLoadedInclusiveAmountForeignDecimal;

        #endregion

        #region Construction

        /// <summary>
        /// Sets the defaults shared by the constructors: the line facet bound to this instance
        /// through delegates, a Print delivery intention and an empty Term. It assigns through the
        /// DeliveryIntention and Term setters, so change notifications fire and the new Term gets
        /// this event added to its PurchaseEvent collection.
        /// </summary>
        private void OnCreated()
        {
            _lineCollectionFacet = new LineCollectionFacet<IPurchaseEventLineBase, ISAPIPurchaseEventLineBase, PurchaseEventLineBase, PurchaseEventSubTotalLine>(this,
                                                                                                                                                               () => BusinessEventLine,
                                                                                                                                                               () => DirtyPropertyNames);
            // Convert.ToInt16 on the enum gives its underlying number, which the setter then
            // stores as an int.
            DeliveryIntention = Convert.ToInt16(DocumentAction.Print);
            Term = new Term();
        }

        /// <summary>
        /// Sets the navigation fields to null and creates the notifying line set before OnCreated
        /// runs, because the facet delegates that OnCreated registers read BusinessEventLine.
        /// </summary>
        public PurchaseEvent()
        {
            _PurchaseQuote = null;
            _PurchaseOrder = null;
            _ShippingMethod = null;
            _Term = null;
            // The set receives this event and the two callbacks that set or clear a line's
            // BusinessEvent when the line is added or removed.
            _BusinessEventLine = new NotifyingHashSet<PurchaseEventLineBase>(this, attach_BusinessEventLine, detach_BusinessEventLine);
            // Discriminator value 7, the same number as PurchaseEvent_TypeId.
            _Type = 7;
            OnCreated();
        }

        /// <summary>
        /// Constructor that takes the loading services. EF Core can supply ILazyLoader through a
        /// constructor parameter like this one. Chaining to the parameterless constructor puts all
        /// defaults in place before the loader and invoker are stored.
        /// </summary>
        public PurchaseEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion

        #region Additional Properties

        /// <summary>
        /// The mapped setters below share one pattern: skip when the value is equal, raise
        /// changing, store, raise changed with the column name, then force change detection.
        /// StringLength 255 is only an annotation, and this setter does not check the length.
        /// </summary>
        [MappedAttribute]
        [StringLength(255)]
        [Column("ReferenceForCard")]
        public string ReferenceForCard
        {
            get
            {
                return _ReferenceForCard;
            }
            set
            {
                if (_ReferenceForCard != value)
                {
                    SendPropertyChanging();
                    _ReferenceForCard = value;
                    SendPropertyChanged("ReferenceForCard");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Annotated for up to 2000 characters. String inequality here compares the contents, so
        /// assigning an equal but distinct string raises nothing.
        /// </summary>
        [MappedAttribute]
        [StringLength(2000)]
        [Column("Comment")]
        public string Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                if (_Comment != value)
                {
                    SendPropertyChanging();
                    _Comment = value;
                    SendPropertyChanged("Comment");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Writing this id leaves _ShippingMethod untouched. Only the ShippingMethod setter keeps
        /// the two in step, and it does so in that direction alone.
        /// </summary>
        [MappedAttribute]
        [Column("ShippingMethodId")]
        public int? ShippingMethodId
        {
            get
            {
                return _ShippingMethodId;
            }
            set
            {
                if (_ShippingMethodId != value)
                {
                    SendPropertyChanging();
                    _ShippingMethodId = value;
                    SendPropertyChanged("ShippingMethodId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Throws a data exception for dates outside what SqlDateTime can hold, before any
        /// notification, so a failed write leaves the field unchanged. For example,
        /// DateTime.MinValue throws. Null skips the check.
        /// </summary>
        [MappedAttribute]
        [Column("PromisedDate", TypeName = "datetime")]
        public DateTime? PromisedDate
        {
            get
            {
                return _PromisedDate;
            }
            set
            {
                if (_PromisedDate != value)
                {
                    if (value != null)
                    {
                        if (value.Value < SqlDateTime.MinValue.Value || value.Value > SqlDateTime.MaxValue.Value)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DataInvalidType, "Invalid Date", value);
                        }
                    }
                    SendPropertyChanging();
                    _PromisedDate = value;
                    SendPropertyChanged("PromisedDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Like ShippingMethodId, writing this does not replace Term. The Term setter writes
        /// _TermsId directly instead.
        /// </summary>
        [MappedAttribute]
        [Column("TermsId")]
        public int? TermsId
        {
            get
            {
                return _TermsId;
            }
            set
            {
                if (_TermsId != value)
                {
                    SendPropertyChanging();
                    _TermsId = value;
                    SendPropertyChanged("TermsId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Annotated for 4000 characters, with no length check in the setter.
        /// </summary>
        [MappedAttribute]
        [StringLength(4000)]
        [Column("Address")]
        public string Address
        {
            get
            {
                return _Address;
            }
            set
            {
                if (_Address != value)
                {
                    SendPropertyChanging();
                    _Address = value;
                    SendPropertyChanged("Address");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Compared and stored as a plain int, with no check that it is a defined DocumentAction.
        /// </summary>
        [MappedAttribute]
        [Column("DeliveryIntention")]
        public int DeliveryIntention
        {
            get
            {
                return _DeliveryIntention;
            }
            set
            {
                if (_DeliveryIntention != value)
                {
                    SendPropertyChanging();
                    _DeliveryIntention = value;
                    SendPropertyChanged("DeliveryIntention");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("DeliveryAction")]
        public int DeliveryAction
        {
            get
            {
                return _DeliveryAction;
            }
            set
            {
                if (_DeliveryAction != value)
                {
                    SendPropertyChanging();
                    _DeliveryAction = value;
                    SendPropertyChanged("DeliveryAction");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Checks that the value fits SQL decimal(19,6), meaning at most 13 digits before the
        /// point. It converts the value with SqlDecimal and discards the result, and any failure is
        /// rethrown as a data exception with the field unchanged. For example, 9,999,999,999,999
        /// passes and 10,000,000,000,000 fails.
        /// </summary>
        [MappedAttribute]
        [Column("AppliedAmount")]
        public decimal AppliedAmount
        {
            get
            {
                return _AppliedAmount;
            }
            set
            {
                if (_AppliedAmount != value)
                {
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DataInvalidType, e);
                    }
                    SendPropertyChanging();
                    _AppliedAmount = value;
                    SendPropertyChanged("AppliedAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Applies the same decimal(19,6) check as AppliedAmount. PaidToDateForeign reads and
        /// writes this property.
        /// </summary>
        [MappedAttribute]
        [Column("AppliedAmountForeign")]
        public decimal AppliedAmountForeign
        {
            get
            {
                return _AppliedAmountForeign;
            }
            set
            {
                if (_AppliedAmountForeign != value)
                {
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DataInvalidType, e);
                    }
                    SendPropertyChanging();
                    _AppliedAmountForeign = value;
                    SendPropertyChanged("AppliedAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Plain id setter. The private PurchaseQuote navigation writes _SourcePurchaseQuoteId
        /// directly rather than through this setter.
        /// </summary>
        [MappedAttribute]
        [Column("SourcePurchaseQuoteId")]
        public int? SourcePurchaseQuoteId
        {
            get
            {
                return _SourcePurchaseQuoteId;
            }
            set
            {
                if (_SourcePurchaseQuoteId != value)
                {
                    SendPropertyChanging();
                    _SourcePurchaseQuoteId = value;
                    SendPropertyChanged("SourcePurchaseQuoteId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("SourcePurchaseOrderId")]
        public int? SourcePurchaseOrderId
        {
            get
            {
                return _SourcePurchaseOrderId;
            }
            set
            {
                if (_SourcePurchaseOrderId != value)
                {
                    SendPropertyChanging();
                    _SourcePurchaseOrderId = value;
                    SendPropertyChanged("SourcePurchaseOrderId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Holds a VoucherOrigin number. Origin turns null into Unspecified.
        /// </summary>
        [MappedAttribute]
        [Column("PurchaseOrigin")]
        public int? PurchaseOrigin
        {
            get
            {
                return _PurchaseOrigin;
            }
            set
            {
                if (_PurchaseOrigin != value)
                {
                    SendPropertyChanging();
                    _PurchaseOrigin = value;
                    SendPropertyChanged("PurchaseOrigin");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("IsDeposited")]
        public bool? IsDeposited
        {
            get
            {
                return _IsDeposited;
            }
            set
            {
                if (_IsDeposited != value)
                {
                    SendPropertyChanging();
                    _IsDeposited = value;
                    SendPropertyChanged("IsDeposited");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Applies the same SqlDateTime range check as PromisedDate. DateClosed reads and writes
        /// through this property.
        /// </summary>
        [MappedAttribute]
        [Column("CachedDateClosed", TypeName = "datetime")]
        public DateTime? CachedDateClosed
        {
            get
            {
                return _CachedDateClosed;
            }
            set
            {
                if (_CachedDateClosed != value)
                {
                    if (value != null)
                    {
                        if (value.Value < SqlDateTime.MinValue.Value || value.Value > SqlDateTime.MaxValue.Value)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DataInvalidType, "Invalid Date", value);
                        }
                    }
                    SendPropertyChanging();
                    _CachedDateClosed = value;
                    SendPropertyChanged("CachedDateClosed");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Nullable flag that uses the same tracked-setter pattern.
        /// </summary>
        [MappedAttribute]
        [Column("TaxablePaymentsReporting")]
        public bool? TaxablePaymentsReporting
        {
            get
            {
                return _TaxablePaymentsReporting;
            }
            set
            {
                if (_TaxablePaymentsReporting != value)
                {
                    SendPropertyChanging();
                    _TaxablePaymentsReporting = value;
                    SendPropertyChanged("TaxablePaymentsReporting");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region Additional Navigation

        /// <summary>
        /// The getter asks the lazy loader, if present, to fill the field, passes the field to the
        /// load invoker, if present, and returns it, which may be null. The setter compares by
        /// reference, so a distinct but equal object counts as a change. The id field is set after
        /// the changed notification, without a notification of its own: it takes RealId of the new
        /// quote, or null when cleared.
        /// </summary>
        [MappedAttribute]
        private PurchaseQuote PurchaseQuote
        {
            get
            {
                _LazyLoader?.Load(this, "PurchaseQuote");
                _LoadInvoker?.Invoke(_PurchaseQuote);
                return _PurchaseQuote;
            }
            set
            {
                if (!ReferenceEquals(_PurchaseQuote,value))
                {
                    SendPropertyChanging();
                    _PurchaseQuote = value;
                    SendPropertyChanged("PurchaseQuote");
                    if (value != null)
                    {
                        _SourcePurchaseQuoteId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _SourcePurchaseQuoteId = default(int?);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as PurchaseQuote and keeps _SourcePurchaseOrderId in step.
        /// </summary>
        [MappedAttribute]
        private PurchaseOrder PurchaseOrder
        {
            get
            {
                _LazyLoader?.Load(this, "PurchaseOrder");
                _LoadInvoker?.Invoke(_PurchaseOrder);
                return _PurchaseOrder;
            }
            set
            {
                if (!ReferenceEquals(_PurchaseOrder,value))
                {
                    SendPropertyChanging();
                    _PurchaseOrder = value;
                    SendPropertyChanged("PurchaseOrder");
                    if (value != null)
                    {
                        _SourcePurchaseOrderId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _SourcePurchaseOrderId = default(int?);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Follows the same pattern and keeps _ShippingMethodId in step from the assigned method's
        /// RealId.
        /// </summary>
        [MappedAttribute]
        private ShippingMethod ShippingMethod
        {
            get
            {
                _LazyLoader?.Load(this, "ShippingMethod");
                _LoadInvoker?.Invoke(_ShippingMethod);
                return _ShippingMethod;
            }
            set
            {
                if (!ReferenceEquals(_ShippingMethod,value))
                {
                    SendPropertyChanging();
                    _ShippingMethod = value;
                    SendPropertyChanged("ShippingMethod");
                    if (value != null)
                    {
                        _ShippingMethodId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ShippingMethodId = default(int?);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Public navigation that also maintains the inverse side. Switching Term removes this
        /// event from the old Term's PurchaseEvent collection, adds it to the new one, and sets
        /// _TermsId from RealId, or to null when cleared.
        /// </summary>
        [MappedAttribute]
        public Term Term
        {
            get
            {
                _LazyLoader?.Load(this, "Term");
                _LoadInvoker?.Invoke(_Term);
                return _Term;
            }
            set
            {
                var previous = _Term;
                if (!ReferenceEquals(previous, value))
                {
                    SendPropertyChanging();
                    if (previous != null)
                    {
                        // The field is cleared before the removal. If the removal assigns null
                        // back to Term, the setter then sees no change and returns at once.
                        _Term = null;
                        previous.PurchaseEvent.Remove(this);
                    }
                    _Term = value;
                    if (value != null)
                    {
                        value.PurchaseEvent.Add(this);
                        _TermsId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _TermsId = default(int?);
                    }
                    // The changed notification comes only after the inverse collection and the id
                    // have both been updated.
                    SendPropertyChanged("Term");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The setter replaces the whole collection with no equality check and no changing
        /// notification. Only a NotifyingHashSet gets this entity injected; any other collection
        /// type gets no owner wiring.
        /// </summary>
        [MappedAttribute]
        public ICollection<PurchaseEventLineBase> BusinessEventLine
        {
            get
            {
                _LazyLoader?.Load(this, "BusinessEventLine");
                _LoadInvoker?.Invoke(_BusinessEventLine);
                return _BusinessEventLine;
            }
            set
            {
                _BusinessEventLine = value;
                (value as NotifyingHashSet<PurchaseEventLineBase>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Called by the notifying set when a line is added. It raises changing on this event and
        /// points the line's BusinessEvent at it.
        /// </summary>
        private void attach_BusinessEventLine(PurchaseEventLineBase entity)
        {
            SendPropertyChanging();
            entity.BusinessEvent= this;
        }

        /// <summary>
        /// Called by the notifying set when a line is removed. It clears the line's back-reference.
        /// </summary>
        private void detach_BusinessEventLine(PurchaseEventLineBase entity)
        {
            SendPropertyChanging();
            entity.BusinessEvent = null;
        }


        #endregion
    }
}
