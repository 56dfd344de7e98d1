/*
 * Models a sale order as an Entity Framework Core entity on the SaleOrder table. Column setters
 * raise change events, reject values that would not fit their SQL column types and ask an injected
 * detector to rescan. Navigation getters lazy-load related rows, and navigation setters copy the
 * target's id into the matching key field. Lines live in a line-collection facet, and the amount,
 * tax, inclusive, discount and paid-to-date wrappers compute from them on demand. PrepareForInsert
 * and PrepareForUpdate write those totals into cached columns and turn the credit-terms value
 * object and properties dictionary back into stored data, and the change-list methods merge line,
 * property and base changes.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data;
    using System.Linq;
    using System.Runtime.Serialization;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Validation;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.API.Extensions;


    /// <summary>
    /// Many of the interfaces are satisfied by explicit members that forward to the public
    /// properties below. A value read through an interface can therefore differ in type from the
    /// mapped column, for example SaleOrderStatus versus int.
    /// </summary>
    [Serializable()]
    [Table("SaleOrder")]
    public class SaleOrder : BusinessObject, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPISaleOrder, ISaleOrder, ISaleOrderVoucher, IOrderVoucher<ISaleOrderLineBase>, IOrderVoucher, IVoucher, IBaseTransferEventBase, IBusinessDocument, IForeignCurrencyDetails, IAggregateRoot, IBusinessObject, IDomainObject, IEquatable<IDomainObject>, INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, IRowVersion, IVoucher<ISaleOrderLineBase>, ICloneable<ISAPISaleOrder>, IOccurredEvent, IEventRoot, ISale, ISalePurchaseRoot, IShipping, ITransferEvent, ISalePurchase, IMultiCurrencyEnabled, ILineCollection<ISaleOrderLineBase, ISAPISaleOrderLineBase, SaleOrderLineBase>, ILineCollection, IEntityUidSupport, IEntityTimeStampSupport
    {
        /// <summary>
        /// Backing fields for the mapped columns. The property setters guard them, but
        /// CreateFromDynamic, ResetEntityId and the navigation setters write some of them directly,
        /// with no validation and no notifications.
        /// </summary>
        private int _RecordID;
        /// <summary>
        /// Row-version bytes. The setter compares arrays by reference, so assigning a new array
        /// with equal bytes still counts as a change.
        /// </summary>
        private byte[] _ChangeCtr;
        private System.DateTime _DateOccurred;
        private string _Description;
        private string _Memo;
        private Nullable<int> _CategoryId;
        private decimal _CachedAmount;
        private decimal _CachedAmountForeign;
        private Nullable<int> _CardId;
        private string _Address;
        /// <summary>
        /// The delivery fields hold DocumentAction values as integers; the shipping members cast
        /// them back.
        /// </summary>
        private Nullable<int> _DeliveryIntention;
        private int _DeliveryAction;
        private Nullable<int> _ForeignCurrencyId;
        private string _ForeignCurrencyCode;
        private string _ReferenceForCard;
        private Nullable<int> _SalesPersonId;
        private string _Comment;
        private Nullable<int> _ShippingMethodId;
        private Nullable<System.DateTime> _PromisedDate;
        private Nullable<int> _ReferralSourceId;
        private Nullable<int> _TermsId;
        private decimal _AllocatedAmount;
        private decimal _AllocatedAmountForeign;
        private Nullable<int> _OriginatingQuoteId;
        /// <summary>
        /// Stored as a raw int; ISaleOrder.Status converts it to and from SaleOrderStatus.
        /// </summary>
        private int _Status;
        private Nullable<int> _SourceTemplateId;
        private decimal _CachedTaxAmount;
        private decimal _CachedTaxAmountForeign;
        private Nullable<int> _BackOrderedSaleEventId;
        /// <summary>
        /// Checked against scale 8, unlike the monetary columns, which use scale 6.
        /// </summary>
        private Nullable<decimal> _CurrencyExchangeRate;
        private Nullable<int> _ActivitySlipTransactionId;
        /// <summary>
        /// Every new instance receives a fresh Guid in OnCreated.
        /// </summary>
        private Nullable<global::System.Guid> _UID;
        private System.DateTime _LastModified;

        /// <summary>
        /// Gives each new instance its default state: a fresh UID, a LastModified stamp, the
        /// line-collection facet, the change handler and a blank Term.
        /// </summary>
        private void OnCreated()
        {
            // Copies and CreateFromDynamic results also get a new Guid here; CreateFromDynamic
            // then overwrites it with the value from its source record.
            _UID = Guid.NewGuid();
            _LastModified = DateUtility.NowForServices();
            // The facet receives delegates rather than the collection itself. It therefore always
            // reads the current SaleOrderLine collection, even after the property setter or
            // CreateFromDynamic has replaced it.
            _lineCollectionFacet = new LineCollectionFacet<ISaleOrderLineBase, ISAPISaleOrderLineBase, Entities.SaleOrderLineBase, SaleOrderSubTotalLine>(this, () => SaleOrderLine, () => DirtyPropertyNames);
            // Subscribes to this instance's own PropertyChanged event. The event field is not
            // serialised, so this subscription is not carried along in a serialised copy.
            PropertyChanged += OnPropertyChangedEvent;
            // Goes through the Term setter, so the new term's SaleOrder collection gains this
            // order and TermsId takes that term's RealId. The constructor has just set _Term to
            // null, so there is no previous term to detach.
            Term = new Term();
        }


        /// <summary>
        /// Raised before each accepted change; it never carries a property name (see
        /// emptyChangingEventArgs).
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;


        /// <summary>
        /// Raised after each accepted change, with the name of the property that changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Every call passes the same static argument object, whose property name is empty, so
        /// listeners cannot tell which property is about to change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }


        /// <summary>
        /// Allocates new event arguments for each call, and does nothing while there are no
        /// listeners.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Collects the property rows to delete and insert for this order itself. The update and
        /// delete change lists merge it with the line facet's changes.
        /// </summary>
        private readonly ChangeList<IPersistable> _updateChangeList = new ChangeList<IPersistable>();


        /// <summary>
        /// Navigation fields start as null, and the three child collections start as notifying sets
        /// bound to this order. The line and property sets also get attach and detach callbacks
        /// that set or clear each child's back-reference; the payment-link set has no callbacks.
        /// </summary>
        public SaleOrder()
        {
            _BackOrderedSaleEvent = null;
            _ActivitySlipTransaction = null;
            _Card = null;
            _SalesPerson = null;
            _Category = null;
            _Currency = null;
            _ReferralSource = null;
            _SaleOrderTemplate = null;
            _SaleQuote = null;
            _ShippingMethod = null;
            _Term = null;
            _ReceivePaymentToSaleOrderLine = new NotifyingHashSet<ReceivePaymentToSaleOrderLine>(this);
            _SaleOrderLine = new NotifyingHashSet<SaleOrderLineBase>(this, attach_SaleOrderLine, detach_SaleOrderLine);
            _SaleOrderProperty = new NotifyingHashSet<SaleOrderProperty>(this, attach_SaleOrderProperty, detach_SaleOrderProperty);
            OnCreated();
        }

		/// <summary>
		/// Constructor used for lazy-loader injection. It runs the parameterless constructor first,
		/// so a materialised entity already has its collections, facet, UID and Term before the
		/// services are stored. No change detector is passed here; one arrives only through
		/// SetServices.
		/// </summary>
		public SaleOrder(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
		}

        /// <summary>
        /// While this is null, the navigation getters return their fields without loading anything.
        /// </summary>
        [global::System.NonSerialized]
        protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

        /// <summary>
        /// Receives each navigation's field after the lazy-load call. What it does with it is up to
        /// the injected implementation.
        /// </summary>
        [global::System.NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        /// <summary>
        /// The target of every ForceDetectChanges call. While it is null, setters change values
        /// without requesting a rescan.
        /// </summary>
        [global::System.NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Primary key. Every scalar property follows the same setter pattern: ignore an equal
		/// value; otherwise raise PropertyChanging, store the value, raise PropertyChanged with the
		/// name, then request change detection.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Key]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID {
            get
            {
                return _RecordID;
            }
			set {
                if (_RecordID != value)
                {
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Marked as a Timestamp, which makes it EF Core's concurrency token; the database
		/// generates its value.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Timestamp]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr {
            get
            {
                return _ChangeCtr;
            }
			set {
                if (_ChangeCtr != value)
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Must fit the SQL datetime range. default(DateTime) lies below SqlDateTime.MinValue and
		/// is rejected, but only when it differs from the current value, because equal values skip
		/// the whole setter.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("DateOccurred", TypeName = "datetime")]
		public System.DateTime DateOccurred {
            get
            {
                return _DateOccurred;
            }
			set {
                if (_DateOccurred != value)
                {
                    // The range check runs before any event is raised, so a rejected date leaves
                    // both the value and the listeners untouched.
                    if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseTypeException, "Invalid Date", value);
                    }
                    this.SendPropertyChanging();
                    this._DateOccurred = value;
                    this.SendPropertyChanged("DateOccurred");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// The StringLength limits on text columns are not enforced by the setters themselves.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.StringLength(255)]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("Description")]
		public string Description {
            get
            {
                return _Description;
            }
			set {
                if (_Description != value)
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.StringLength(255)]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("Memo")]
		public string Memo {
            get
            {
                return _Memo;
            }
			set {
                if (_Memo != value)
                {
                    this.SendPropertyChanging();
                    this._Memo = value;
                    this.SendPropertyChanged("Memo");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Setting a key directly leaves any loaded navigation object as it was; only the
		/// navigation setters update both sides.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("CategoryId")]
		public Nullable<int> CategoryId {
            get
            {
                return _CategoryId;
            }
			set {
                if (_CategoryId != value)
                {
                    this.SendPropertyChanging();
                    this._CategoryId = value;
                    this.SendPropertyChanged("CategoryId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Holds the total written by the prepare methods; the live total comes from the lines
		/// through the Amount wrapper.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("CachedAmount")]
		public decimal CachedAmount {
            get
            {
                return _CachedAmount;
            }
			set {
                if (_CachedAmount != value)
                {
                    // ConvertToPrecScale serves only as a check. It throws when the value needs
                    // more than 13 digits before the decimal point (precision 19 minus scale 6):
                    // 1234567890123.5 passes, but 12345678901234 fails. Its result is discarded,
                    // so any extra decimal places are stored as given.
                    try 
                    {
                        // Database Type Verifier
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure, whatever its type, is rethrown as a data exception with the
                        // InvalidDatabaseTypeException code, and the original exception is passed
                        // along.
                        throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseTypeException, ex);
                    }
                    this.SendPropertyChanging();
                    this._CachedAmount = value;
                    this.SendPropertyChanged("CachedAmount");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// The prepare methods refresh this only for foreign sales; for a local sale it keeps
		/// whatever value it already had.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("CachedAmountForeign")]
		public decimal CachedAmountForeign {
            get
            {
                return _CachedAmountForeign;
            }
			set {
                if (_CachedAmountForeign != value)
                {
                    try 
                    {
                        // Database Type Verifier
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseTypeException, ex);
                    }
                    this.SendPropertyChanging();
                    this._CachedAmountForeign = value;
                    this.SendPropertyChanged("CachedAmountForeign");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("CardId")]
		public Nullable<int> CardId {
            get
            {
                return _CardId;
            }
			set {
                if (_CardId != value)
                {
                    this.SendPropertyChanging();
                    this._CardId = value;
                    this.SendPropertyChanged("CardId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Copy assigns this explicitly, in addition to CopyEntity.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.StringLength(4000)]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("Address")]
		public string Address {
            get
            {
                return _Address;
            }
			set {
                if (_Address != value)
                {
                    this.SendPropertyChanging();
                    this._Address = value;
                    this.SendPropertyChanged("Address");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Holds the intended DocumentAction as an int; a null value reads as DoNothing through
		/// IShipping.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("DeliveryIntention")]
		public Nullable<int> DeliveryIntention {
            get
            {
                return _DeliveryIntention;
            }
			set {
                if (_DeliveryIntention != value)
                {
                    this.SendPropertyChanging();
                    this._DeliveryIntention = value;
                    this.SendPropertyChanged("DeliveryIntention");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// The DocumentAction already performed. DocumentActionPerformed reads it, and
		/// UpdateActionPerformed advances it.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("DeliveryAction")]
		public int DeliveryAction {
            get
            {
                return _DeliveryAction;
            }
			set {
                if (_DeliveryAction != value)
                {
                    this.SendPropertyChanging();
                    this._DeliveryAction = value;
                    this.SendPropertyChanged("DeliveryAction");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Any value here makes IsForeignSale true. The Currency navigation writes this same field.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("ForeignCurrencyId")]
		public Nullable<int> ForeignCurrencyId {
            get
            {
                return _ForeignCurrencyId;
            }
			set {
                if (_ForeignCurrencyId != value)
                {
                    this.SendPropertyChanging();
                    this._ForeignCurrencyId = value;
                    this.SendPropertyChanged("ForeignCurrencyId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// This class never derives the code from ForeignCurrencyId; the two are set independently.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.StringLength(3)]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("ForeignCurrencyCode")]
		public string ForeignCurrencyCode {
            get
            {
                return _ForeignCurrencyCode;
            }
			set {
                if (_ForeignCurrencyCode != value)
                {
                    this.SendPropertyChanging();
                    this._ForeignCurrencyCode = value;
                    this.SendPropertyChanged("ForeignCurrencyCode");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.StringLength(255)]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("ReferenceForCard")]
		public string ReferenceForCard {
            get
            {
                return _ReferenceForCard;
            }
			set {
                if (_ReferenceForCard != value)
                {
                    this.SendPropertyChanging();
                    this._ReferenceForCard = value;
                    this.SendPropertyChanged("ReferenceForCard");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("SalesPersonId")]
		public Nullable<int> SalesPersonId {
            get
            {
                return _SalesPersonId;
            }
			set {
                if (_SalesPersonId != value)
                {
                    this.SendPropertyChanging();
                    this._SalesPersonId = value;
                    this.SendPropertyChanged("SalesPersonId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.StringLength(2000)]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("Comment")]
		public string Comment {
            get
            {
                return _Comment;
            }
			set {
                if (_Comment != value)
                {
                    this.SendPropertyChanging();
                    this._Comment = value;
                    this.SendPropertyChanged("Comment");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("ShippingMethodId")]
		public Nullable<int> ShippingMethodId {
            get
            {
                return _ShippingMethodId;
            }
			set {
                if (_ShippingMethodId != value)
                {
                    this.SendPropertyChanging();
                    this._ShippingMethodId = value;
                    this.SendPropertyChanged("ShippingMethodId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Null is always accepted; any other value must fit the SQL datetime range.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("PromisedDate", TypeName = "datetime")]
		public Nullable<System.DateTime> PromisedDate {
            get
            {
                return _PromisedDate;
            }
			set {
                if (_PromisedDate != value)
                {
                    if (value != null)
                    {
                        if (value.Value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value.Value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                        {
                            throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseTypeException, "Invalid Date", value);
                        }
                    }
                    this.SendPropertyChanging();
                    this._PromisedDate = value;
                    this.SendPropertyChanged("PromisedDate");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("ReferralSourceId")]
		public Nullable<int> ReferralSourceId {
            get
            {
                return _ReferralSourceId;
            }
			set {
                if (_ReferralSourceId != value)
                {
                    this.SendPropertyChanging();
                    this._ReferralSourceId = value;
                    this.SendPropertyChanged("ReferralSourceId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("TermsId")]
		public Nullable<int> TermsId {
            get
            {
                return _TermsId;
            }
			set {
                if (_TermsId != value)
                {
                    this.SendPropertyChanging();
                    this._TermsId = value;
                    this.SendPropertyChanged("TermsId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Backs the PaidToDate wrapper. Writes through that wrapper come back through this setter
		/// and its precision check.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("AllocatedAmount")]
		public decimal AllocatedAmount {
            get
            {
                return _AllocatedAmount;
            }
			set {
                if (_AllocatedAmount != value)
                {
                    try 
                    {
                        // Database Type Verifier
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseTypeException, ex);
                    }
                    this.SendPropertyChanging();
                    this._AllocatedAmount = value;
                    this.SendPropertyChanged("AllocatedAmount");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Exposed as IOrderVoucher.PaidToDateForeign.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("AllocatedAmountForeign")]
		public decimal AllocatedAmountForeign {
            get
            {
                return _AllocatedAmountForeign;
            }
			set {
                if (_AllocatedAmountForeign != value)
                {
                    try 
                    {
                        // Database Type Verifier
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseTypeException, ex);
                    }
                    this.SendPropertyChanging();
                    this._AllocatedAmountForeign = value;
                    this.SendPropertyChanged("AllocatedAmountForeign");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// The SaleQuote navigation also writes this key.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("OriginatingQuoteId")]
		public Nullable<int> OriginatingQuoteId {
            get
            {
                return _OriginatingQuoteId;
            }
			set {
                if (_OriginatingQuoteId != value)
                {
                    this.SendPropertyChanging();
                    this._OriginatingQuoteId = value;
                    this.SendPropertyChanged("OriginatingQuoteId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Raw int. ISaleOrder.Status casts it to and from SaleOrderStatus without any range check.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("Status")]
		public int Status {
            get
            {
                return _Status;
            }
			set {
                if (_Status != value)
                {
                    this.SendPropertyChanging();
                    this._Status = value;
                    this.SendPropertyChanged("Status");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// The SaleOrderTemplate navigation also writes this key.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("SourceTemplateId")]
		public Nullable<int> SourceTemplateId {
            get
            {
                return _SourceTemplateId;
            }
			set {
                if (_SourceTemplateId != value)
                {
                    this.SendPropertyChanging();
                    this._SourceTemplateId = value;
                    this.SendPropertyChanged("SourceTemplateId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("CachedTaxAmount")]
		public decimal CachedTaxAmount {
            get
            {
                return _CachedTaxAmount;
            }
			set {
                if (_CachedTaxAmount != value)
                {
                    try 
                    {
                        // Database Type Verifier
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseTypeException, ex);
                    }
                    this.SendPropertyChanging();
                    this._CachedTaxAmount = value;
                    this.SendPropertyChanged("CachedTaxAmount");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("CachedTaxAmountForeign")]
		public decimal CachedTaxAmountForeign {
            get
            {
                return _CachedTaxAmountForeign;
            }
			set {
                if (_CachedTaxAmountForeign != value)
                {
                    try 
                    {
                        // Database Type Verifier
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (System.Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseTypeException, ex);
                    }
                    this.SendPropertyChanging();
                    this._CachedTaxAmountForeign = value;
                    this.SendPropertyChanged("CachedTaxAmountForeign");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("BackOrderedSaleEventId")]
		public Nullable<int> BackOrderedSaleEventId {
            get
            {
                return _BackOrderedSaleEventId;
            }
			set {
                if (_BackOrderedSaleEventId != value)
                {
                    this.SendPropertyChanging();
                    this._BackOrderedSaleEventId = value;
                    this.SendPropertyChanged("BackOrderedSaleEventId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Null skips the check. Other values may have at most 11 digits before the point
		/// (precision 19 minus scale 8), so 12345678901.5 passes and 123456789012 fails.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("CurrencyExchangeRate")]
		public Nullable<decimal> CurrencyExchangeRate {
            get
            {
                return _CurrencyExchangeRate;
            }
			set {
                if (_CurrencyExchangeRate != value)
                {
                    if (value != null)
                    {
                        try 
                        {
                            // Database Type Verifier
						    System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal((decimal)value), 19, 8);
                        }
                        catch (System.Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseTypeException, ex);
                        }
                    }
                    this.SendPropertyChanging();
                    this._CurrencyExchangeRate = value;
                    this.SendPropertyChanged("CurrencyExchangeRate");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("ActivitySlipTransactionId")]
		public Nullable<int> ActivitySlipTransactionId {
            get
            {
                return _ActivitySlipTransactionId;
            }
			set {
                if (_ActivitySlipTransactionId != value)
                {
                    this.SendPropertyChanging();
                    this._ActivitySlipTransactionId = value;
                    this.SendPropertyChanged("ActivitySlipTransactionId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// OnCreated presets this to a new Guid, so a new order has a UID unless null is assigned
		/// here.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("UID")]
		public Nullable<global::System.Guid> UID {
            get
            {
                return _UID;
            }
			set {
                if (_UID != value)
                {
                    this.SendPropertyChanging();
                    this._UID = value;
                    this.SendPropertyChanged("UID");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Stamped from DateUtility at creation. None of the prepare methods in this class refresh
		/// it.
		/// </summary>
		[MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("LastModified", TypeName = "datetime")]
		public System.DateTime LastModified {
            get
            {
                return _LastModified;
            }
			set {
                if (_LastModified != value)
                {
                    if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDatabaseTypeException, "Invalid Date", value);
                    }
                    this.SendPropertyChanging();
                    this._LastModified = value;
                    this.SendPropertyChanged("LastModified");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}

        [NonSerialized]
		private SaleEvent _BackOrderedSaleEvent;

		/// <summary>
		/// Navigation pattern. The getter asks the lazy loader to load the named reference and
		/// passes the field to the load invoker; both steps are skipped while services are absent.
		/// The setter compares by reference, raises events under the navigation's name, then writes
		/// the key field directly, so no separate event is raised for the key property.
		/// </summary>
		[MappedAttribute]
		private SaleEvent BackOrderedSaleEvent
		{
			get
			{
                _LazyLoader?.Load(this, "BackOrderedSaleEvent");
                _LoadInvoker?.Invoke(_BackOrderedSaleEvent);
				return _BackOrderedSaleEvent;
			}
			set
			{
				if (!object.ReferenceEquals(_BackOrderedSaleEvent, value))
				{
					this.SendPropertyChanging();
					this._BackOrderedSaleEvent = value;
					this.SendPropertyChanged("BackOrderedSaleEvent");
					if (value != null)
					{
					    // The key is a snapshot of the target's RealId taken at assignment;
					    // clearing the navigation resets the key to null.
					    this._BackOrderedSaleEventId = ((IEntityServices)value).RealId;
					}
					else
					{
					    this._BackOrderedSaleEventId = default(Nullable<int>);
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

        [NonSerialized]
		private ActivitySlipTransaction _ActivitySlipTransaction;

		/// <summary>
		/// Same pattern; keeps ActivitySlipTransactionId in step.
		/// </summary>
		[MappedAttribute]
		private ActivitySlipTransaction ActivitySlipTransaction
		{
			get
			{
                _LazyLoader?.Load(this, "ActivitySlipTransaction");
                _LoadInvoker?.Invoke(_ActivitySlipTransaction);
				return _ActivitySlipTransaction;
			}
			set
			{
				if (!object.ReferenceEquals(_ActivitySlipTransaction, value))
				{
					this.SendPropertyChanging();
					this._ActivitySlipTransaction = value;
					this.SendPropertyChanged("ActivitySlipTransaction");
					if (value != null)
					{
					    this._ActivitySlipTransactionId = ((IEntityServices)value).RealId;
					}
					else
					{
					    this._ActivitySlipTransactionId = default(Nullable<int>);
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

        [NonSerialized]
		private Card _Card;

		/// <summary>
		/// Keeps CardId in step with the customer card.
		/// </summary>
		[MappedAttribute]
		private Card Card
		{
			get
			{
                _LazyLoader?.Load(this, "Card");
                _LoadInvoker?.Invoke(_Card);
				return _Card;
			}
			set
			{
				if (!object.ReferenceEquals(_Card, value))
				{
					this.SendPropertyChanging();
					this._Card = value;
					this.SendPropertyChanged("Card");
					if (value != null)
					{
					    this._CardId = ((IEntityServices)value).RealId;
					}
					else
					{
					    this._CardId = default(Nullable<int>);
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

        [NonSerialized]
		private Card _SalesPerson;

		/// <summary>
		/// Also typed Card, but tied to SalesPersonId rather than CardId, so the two Card
		/// references are independent of each other.
		/// </summary>
		[MappedAttribute]
		private Card SalesPerson
		{
			get
			{
                _LazyLoader?.Load(this, "SalesPerson");
                _LoadInvoker?.Invoke(_SalesPerson);
				return _SalesPerson;
			}
			set
			{
				if (!object.ReferenceEquals(_SalesPerson, value))
				{
					this.SendPropertyChanging();
					this._SalesPerson = value;
					this.SendPropertyChanged("SalesPerson");
					if (value != null)
					{
					    this._SalesPersonId = ((IEntityServices)value).RealId;
					}
					else
					{
					    this._SalesPersonId = default(Nullable<int>);
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

        [NonSerialized]
		private Category _Category;

		/// <summary>
		/// Keeps CategoryId in step.
		/// </summary>
		[MappedAttribute]
		private Category Category
		{
			get
			{
                _LazyLoader?.Load(this, "Category");
                _LoadInvoker?.Invoke(_Category);
				return _Category;
			}
			set
			{
				if (!object.ReferenceEquals(_Category, value))
				{
					this.SendPropertyChanging();
					this._Category = value;
					this.SendPropertyChanged("Category");
					if (value != null)
					{
					    this._CategoryId = ((IEntityServices)value).RealId;
					}
					else
					{
					    this._CategoryId = default(Nullable<int>);
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

        [NonSerialized]
		private Currency _Currency;

		/// <summary>
		/// Writes ForeignCurrencyId, so assigning a currency switches IsForeignSale on and clearing
		/// it switches it off. ForeignCurrencyCode is left unchanged.
		/// </summary>
		[MappedAttribute]
		private Currency Currency
		{
			get
			{
                _LazyLoader?.Load(this, "Currency");
                _LoadInvoker?.Invoke(_Currency);
				return _Currency;
			}
			set
			{
				if (!object.ReferenceEquals(_Currency, value))
				{
					this.SendPropertyChanging();
					this._Currency = value;
					this.SendPropertyChanged("Currency");
					if (value != null)
					{
					    this._ForeignCurrencyId = ((IEntityServices)value).RealId;
					}
					else
					{
					    this._ForeignCurrencyId = default(Nullable<int>);
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

        [NonSerialized]
		private ReferralSource _ReferralSource;

		/// <summary>
		/// Keeps ReferralSourceId in step.
		/// </summary>
		[MappedAttribute]
		private ReferralSource ReferralSource
		{
			get
			{
                _LazyLoader?.Load(this, "ReferralSource");
                _LoadInvoker?.Invoke(_ReferralSource);
				return _ReferralSource;
			}
			set
			{
				if (!object.ReferenceEquals(_ReferralSource, value))
				{
					this.SendPropertyChanging();
					this._ReferralSource = value;
					this.SendPropertyChanged("ReferralSource");
					if (value != null)
					{
					    this._ReferralSourceId = ((IEntityServices)value).RealId;
					}
					else
					{
					    this._ReferralSourceId = default(Nullable<int>);
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

        [NonSerialized]
		private SaleOrderTemplate _SaleOrderTemplate;

		/// <summary>
		/// Writes SourceTemplateId rather than a field named after the navigation.
		/// </summary>
		[MappedAttribute]
		private SaleOrderTemplate SaleOrderTemplate
		{
			get
			{
                _LazyLoader?.Load(this, "SaleOrderTemplate");
                _LoadInvoker?.Invoke(_SaleOrderTemplate);
				return _SaleOrderTemplate;
			}
			set
			{
				if (!object.ReferenceEquals(_SaleOrderTemplate, value))
				{
					this.SendPropertyChanging();
					this._SaleOrderTemplate = value;
					this.SendPropertyChanged("SaleOrderTemplate");
					if (value != null)
					{
					    this._SourceTemplateId = ((IEntityServices)value).RealId;
					}
					else
					{
					    this._SourceTemplateId = default(Nullable<int>);
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

        [NonSerialized]
		private SaleQuote _SaleQuote;

		/// <summary>
		/// Writes OriginatingQuoteId rather than a field named after the navigation.
		/// </summary>
		[MappedAttribute]
		private SaleQuote SaleQuote
		{
			get
			{
                _LazyLoader?.Load(this, "SaleQuote");
                _LoadInvoker?.Invoke(_SaleQuote);
				return _SaleQuote;
			}
			set
			{
				if (!object.ReferenceEquals(_SaleQuote, value))
				{
					this.SendPropertyChanging();
					this._SaleQuote = value;
					this.SendPropertyChanged("SaleQuote");
					if (value != null)
					{
					    this._OriginatingQuoteId = ((IEntityServices)value).RealId;
					}
					else
					{
					    this._OriginatingQuoteId = default(Nullable<int>);
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

        [NonSerialized]
		private ShippingMethod _ShippingMethod;

		/// <summary>
		/// Keeps ShippingMethodId in step.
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
				if (!object.ReferenceEquals(_ShippingMethod, value))
				{
					this.SendPropertyChanging();
					this._ShippingMethod = value;
					this.SendPropertyChanged("ShippingMethod");
					if (value != null)
					{
					    this._ShippingMethodId = ((IEntityServices)value).RealId;
					}
					else
					{
					    this._ShippingMethodId = default(Nullable<int>);
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Unlike the other navigation fields, this one is not marked NonSerialized, so the term
		/// travels with a serialised order.
		/// </summary>
		private Term _Term;

		/// <summary>
		/// Public and two-way. Unlike the other navigations, the setter also maintains the term's
		/// SaleOrder collection, and PropertyChanged is raised only after both collections and
		/// TermsId have been updated.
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
				Term previousValue = _Term;
				if (!object.ReferenceEquals(previousValue, value))
				{
					this.SendPropertyChanging();
					if (previousValue != null)
					{
					    // The field is cleared before Remove, so during the removal this order no
					    // longer refers to the old term.
					    _Term = null;
					    previousValue.SaleOrder.Remove(this);
					}
					this._Term = value;
					if (value != null)
					{
						// This order joins the new term's collection before TermsId is taken from
						// that term's RealId.
						value.SaleOrder.Add(this);
					    this._TermsId = ((IEntityServices)value).RealId;
					}
					else
					{
					    this._TermsId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Term");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		private ICollection<ReceivePaymentToSaleOrderLine> _ReceivePaymentToSaleOrderLine;

		/// <summary>
		/// Collection setters replace the whole collection without raising change events. A
		/// NotifyingHashSet gets this order's services injected; any other collection type is
		/// stored exactly as given.
		/// </summary>
		[MappedAttribute]
		public ICollection<ReceivePaymentToSaleOrderLine> ReceivePaymentToSaleOrderLine
		{
			get
			{
                _LazyLoader?.Load(this, "ReceivePaymentToSaleOrderLine");
                _LoadInvoker?.Invoke(_ReceivePaymentToSaleOrderLine);
				return _ReceivePaymentToSaleOrderLine;
			}
			set
			{
				_ReceivePaymentToSaleOrderLine = value;
                (value as NotifyingHashSet<ReceivePaymentToSaleOrderLine>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
			}
		}

		private ICollection<SaleOrderLineBase> _SaleOrderLine;

		/// <summary>
		/// The store the line facet reads through its delegate, so a replacement collection is what
		/// the facet sees next.
		/// </summary>
		[MappedAttribute]
		public ICollection<SaleOrderLineBase> SaleOrderLine
		{
			get
			{
                _LazyLoader?.Load(this, "SaleOrderLine");
                _LoadInvoker?.Invoke(_SaleOrderLine);
				return _SaleOrderLine;
			}
			set
			{
				_SaleOrderLine = value;
                (value as NotifyingHashSet<SaleOrderLineBase>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
			}
		}

		private ICollection<SaleOrderProperty> _SaleOrderProperty;

		/// <summary>
		/// The stored property rows. The properties dictionary is built from them on first use, and
		/// PrepareForUpdate rebuilds them from the dictionary.
		/// </summary>
		[MappedAttribute]
		public ICollection<SaleOrderProperty> SaleOrderProperty
		{
			get
			{
                _LazyLoader?.Load(this, "SaleOrderProperty");
                _LoadInvoker?.Invoke(_SaleOrderProperty);
				return _SaleOrderProperty;
			}
			set
			{
				_SaleOrderProperty = value;
                (value as NotifyingHashSet<SaleOrderProperty>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
			}
		}

        /// <summary>
        /// Returns the raw key field. This class reads the same member from related entities when
        /// it syncs their keys.
        /// </summary>
        int IEntityServices.RealId => _RecordID;

        /// <summary>
        /// Callback run by the line set when a line is added. It raises PropertyChanging with no
        /// name, then points the line's back-reference at this order.
        /// </summary>
        private void attach_SaleOrderLine(SaleOrderLineBase entity)
        {
            this.SendPropertyChanging();
            entity.SaleOrder = this;
        }

        /// <summary>
        /// Callback run when a line leaves the set; it clears the line's back-reference.
        /// </summary>
        private void detach_SaleOrderLine(SaleOrderLineBase entity)
        {
            this.SendPropertyChanging();
            entity.SaleOrder = null;
        }

        /// <summary>
        /// The same attach and detach pairing, for property rows.
        /// </summary>
        private void attach_SaleOrderProperty(SaleOrderProperty entity)
        {
            this.SendPropertyChanging();
            entity.SaleOrder = this;
        }

        private void detach_SaleOrderProperty(SaleOrderProperty entity)
        {
            this.SendPropertyChanging();
            entity.SaleOrder = null;
        }

        /// <summary>
        /// The amount wrappers are not serialised. OnDeserialized rebuilds them, or the matching
        /// property builds them on first use.
        /// </summary>
        [NonSerialized]
        private IAmount _amount;

        [NonSerialized]
        private IAmount _discountAmount;

        [NonSerialized]
        private IAmount _effectiveTaxAmount;

        /// <summary>
        /// Replaced on every InclusiveAmount read.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _inclusiveAmount;

        /// <summary>
        /// Owns the tracked line list and handles the line side of every prepare, attach and
        /// change-list step. It is serialised with the order, but OnDeserialized re-injects its
        /// delegates.
        /// </summary>
        private LineCollectionFacet<ISaleOrderLineBase, ISAPISaleOrderLineBase, SaleOrderLineBase> _lineCollectionFacet;

        [NonSerialized]
        private IMutableAmount _paidToDateAmount;

        /// <summary>
        /// Null until PropertiesTrackingDictionary is first read. While it is null, the prepare
        /// methods leave the property rows alone.
        /// </summary>
        private EntityTrackingDictionary<string, PropertyObject, PropertyObject> _propertiesEtd;

        /// <summary>
        /// Cached credit-terms value object; see CreditTermsInternal.
        /// </summary>
        private TermVO _termVo;

        /// <summary>
        /// A single shared instance with an empty property name, used for every PropertyChanging
        /// event.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);


        /// <summary>
        /// Fills only the services that are still missing, and calls each factory only in that
        /// case, so services already given by the lazy-loader constructor are kept.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
            {
                _LazyLoader = lazyLoader();
            }
            if (_LoadInvoker == null)
            {
                _LoadInvoker = loadInvoker();
            }
            if (_ForceDetectChanges == null)
            {
                _ForceDetectChanges = forceDetectChanges();
            }
        }

        /// <summary>
        /// Detaches all three services. Afterwards navigation getters return their fields as they
        /// are, and setters no longer request change detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Does nothing while no detector has been supplied.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }

        /// <summary>
        /// Writes the key field directly, with no events and no change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the copy starts with its own UID,
        /// collections, facet and blank Term; Copy then lays the source's state over these.
        /// </summary>
        protected SaleOrder(SaleOrder source)
            : this()
        {
            Copy(source);
        }


        /// <summary>
        /// True exactly when ForeignCurrencyId has a value.
        /// </summary>
        public bool IsForeignSale => ForeignCurrencyId.HasValue;


        /// <summary>
        /// Created on first read and filled from SaleOrderProperty, which triggers lazy loading of
        /// those rows.
        /// </summary>
        public IEntityTrackingDictionary<string, PropertyObject> PropertiesTrackingDictionary
        {
            get
            {
                if (_propertiesEtd == null)
                {
                    _propertiesEtd = new EntityTrackingDictionary<string, PropertyObject, PropertyObject>();
                    // Each row is stored under its Name. When two rows share a name, the one
                    // enumerated later wins.
                    LazyLoadProperties();
                }
                return _propertiesEtd;
            }
        }


        /// <summary>
        /// Each read builds a new wrapper, so the value reflects the lines at that moment.
        /// </summary>
        public IMutableAmount InclusiveAmount
        {
            get
            {
                InitializeInclusiveAmount();

                return _inclusiveAmount;
            }
        }

        /// <summary>
        /// Casts the stored int to the enum without checking that it is a defined value.
        /// </summary>
        SaleOrderStatus VALNEVIK.Huxley.API.Entities.ISaleOrder.Status
        {
            get => (SaleOrderStatus)Status;
            set => Status = (int)value;
        }


        /// <summary>
        /// Computes the exclusive amount plus the effective tax in local currency once, for example
        /// 100 plus 15 gives 115, and keeps the result in a captured local.
        /// </summary>
        private void InitializeInclusiveAmount()
        {
            ISaleOrder saleOrder = this as ISaleOrder;

            var subTotalInclusiveAmount = saleOrder.Amount.Value + saleOrder.EffectiveTaxAmount.ValueInLocalCurrency;

            // The wrapper's getter and setter share only that local. A value written through it is
            // seen by that wrapper instance but not by the lines, and the next InclusiveAmount
            // read recomputes from the lines.
            _inclusiveAmount = new MutableAmount(() => subTotalInclusiveAmount, v => subTotalInclusiveAmount = v);
        }

        /// <summary>
        /// Points the line facet's delegates at this instance, then rebuilds the amount wrappers
        /// that were not serialised.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            _lineCollectionFacet.InjectFuncDelegates(()=>SaleOrderLine, () => DirtyPropertyNames);
            // Each wrapper is built in its own try, so one failure does not stop the others. A
            // failure is swallowed and leaves that wrapper null until its property builds it
            // again.
            try
            {
                InitializeAmount();
            }
            catch
            {
            }
            try
            {
                InitializeEffectiveTaxAmount();
            }
            catch
            {
            }
            try
            {
                InitializeInclusiveAmount();
            }
            catch
            {
            }
            try
            {
                InitializePaidToDateAmount();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lays another order's state over this one. The base CopyEntity runs first, followed by
        /// the members below.
        /// </summary>
        protected void Copy(SaleOrder other)
        {
            CopyEntity(other);

            // The dictionary is cloned only if the source had built it; otherwise this copy builds
            // its own from its rows on first use.
            if (other._propertiesEtd != null)
            {
                _propertiesEtd = other._propertiesEtd.Clone();
            }
            // Property rows are cloned rather than shared, and are added to any rows this order
            // already holds.
            SaleOrderProperty.AddRange(other.SaleOrderProperty.Select(p => p.Clone()));
            Address = other.Address;
            // Replaces the facet made by OnCreated with one built from the source's facet but
            // bound to this order's delegates.
            _lineCollectionFacet = new LineCollectionFacet<ISaleOrderLineBase, ISAPISaleOrderLineBase, SaleOrderLineBase>(other._lineCollectionFacet, this, ()=>SaleOrderLine, () => DirtyPropertyNames);
            // Reading the source's CreditTermsInternal builds its value object from the source's
            // Term if that object did not exist yet.
            CreditTermsInternal = other.CreditTermsInternal.Clone();
            // Assigning through Term detaches this copy from the blank term created in OnCreated
            // and attaches it to the cloned term.
            Term = other.Term.Clone();
            UseSuppliedUid = other.UseSuppliedUid;
        }

        /// <summary>
        /// Sums each financial line's amount in local currency; an empty sequence gives 0.
        /// </summary>
        private static decimal GetExclusiveAmountTotal(IEnumerable<ISaleOrderFinancialLine> financeLines)
        {
            return financeLines.Sum(l => l.Amount.ValueInLocalCurrency);
        }

        /// <summary>
        /// Lines without a foreign amount count as 0, so foreign amounts of 50, null and 25 give
        /// 75.
        /// </summary>
        private static decimal GetExclusiveAmountForeignTotal(IEnumerable<ISaleOrderFinancialLine> financeLines)
        {
            return financeLines.Sum(l => l.AmountForeign ?? 0);
        }

        /// <summary>
        /// Lines that have no tax transaction are left out of the sum.
        /// </summary>
        protected static decimal GetEffectiveTaxAmountTotal(IEnumerable<ITaxableLine> financeLines)
        {
            return financeLines.Where(l => l.TaxTransaction != null).Sum(l => l.TaxTransaction.EffectiveTaxAmount.ValueInLocalCurrency);
        }

        protected static decimal GetEffectiveTaxAmountForeignTotal(IEnumerable<ITaxableLine> financeLines)
        {
            return financeLines.Where(l => l.TaxTransaction != null).Sum(l => l.TaxTransaction.EffectiveTaxAmountForeign);
        }


        /// <summary>
        /// Builds an order from a dynamic record by writing the backing fields directly, so no
        /// setter checks, events or change detection run. Each member is converted at run time, and
        /// a member of an incompatible type throws a binder exception.
        /// </summary>
        public static SaleOrder CreateFromDynamic(dynamic saleOrderDynamic, ICollection<SaleOrderLineBase> orderLineBases, Term term)
        {
            // The object initializer runs the parameterless constructor first, so the record's
            // values then replace the UID and LastModified made by OnCreated.
            var saleOrder = new SaleOrder
            {
                _ActivitySlipTransactionId = saleOrderDynamic.ActivitySlipTransactionId,
                _CachedAmount = saleOrderDynamic.CachedAmount,
                _CachedAmountForeign = saleOrderDynamic.CachedAmountForeign,
                _CachedTaxAmount = saleOrderDynamic.CachedTaxAmount,
                _CachedTaxAmountForeign = saleOrderDynamic.CachedTaxAmountForeign,
                _CardId = saleOrderDynamic.CardId,
                _CategoryId = saleOrderDynamic.CategoryId,
                _ChangeCtr = saleOrderDynamic.ChangeCtr,
                _Comment = saleOrderDynamic.Comment,
                _CurrencyExchangeRate = saleOrderDynamic.CurrencyExchangeRate,
                _DateOccurred = saleOrderDynamic.DateOccurred,
                _DeliveryAction = saleOrderDynamic.DeliveryAction,
                _DeliveryIntention = saleOrderDynamic.DeliveryIntention,
                _Description = saleOrderDynamic.Description,
                _ForeignCurrencyId = saleOrderDynamic.ForeignCurrencyId,
                _ForeignCurrencyCode = saleOrderDynamic.ForeignCurrencyCode,
                _Memo = saleOrderDynamic.Memo,
                _PromisedDate = saleOrderDynamic.PromisedDate,
                _RecordID = saleOrderDynamic.RecordID,
                _ReferenceForCard = saleOrderDynamic.ReferenceForCard,
                _ReferralSourceId = saleOrderDynamic.ReferralSourceId,
                _SalesPersonId = saleOrderDynamic.SalesPersonId,
                _ShippingMethodId = saleOrderDynamic.ShippingMethodId,
                _SourceTemplateId = saleOrderDynamic.SourceTemplateId,
                _Status = saleOrderDynamic.Status,
                _TermsId = saleOrderDynamic.TermsId,
                _Address = saleOrderDynamic.Address,
                _BackOrderedSaleEventId = saleOrderDynamic.BackOrderedSaleEventId,
                _OriginatingQuoteId = saleOrderDynamic.OriginatingQuoteId,
                _AllocatedAmount = saleOrderDynamic.AllocatedAmount,
                _AllocatedAmountForeign = saleOrderDynamic.AllocatedAmountForeign,
                _UID = saleOrderDynamic.UID,
                _LastModified = saleOrderDynamic.LastModified,
            };
            // A non-empty line collection is used as given rather than wrapped, so the attach
            // callbacks never run for those lines. A null collection throws here when Count is
            // read.
            if (orderLineBases.Count > 0)
            {
                saleOrder._SaleOrderLine = orderLineBases;
            }
            else
            {
                // An empty input is replaced by a fresh notifying set that has no attach or detach
                // callbacks.
                saleOrder._SaleOrderLine = new NotifyingHashSet<SaleOrderLineBase>();
            }
            // The term goes straight into the field. TermsId keeps the record's value, and the
            // supplied term's SaleOrder collection is not updated.
            saleOrder._Term = term;
            return saleOrder;
        }

        /// <summary>
        /// Both line-collection views forward to the facet's tracked list.
        /// </summary>
        EntityTrackingCollection<ISaleOrderLineBase, ISAPISaleOrderLineBase, SaleOrderLineBase> ILineCollection<ISaleOrderLineBase, ISAPISaleOrderLineBase, SaleOrderLineBase>.Lines => _lineCollectionFacet.Lines;

        IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<ISaleOrderLineBase, ISAPISaleOrderLineBase, SaleOrderLineBase>)this).Lines;

        DocumentAction IShipping.DocumentActionIntended
        {
            // A null intention reads as DoNothing.
            get =>
                DeliveryIntention.HasValue
                    ? (DocumentAction)DeliveryIntention.Value
                    : DocumentAction.DoNothing;
            // Convert.ToInt16 converts the enum's underlying value, so a value above 32767 throws
            // OverflowException before anything is stored.
            set => DeliveryIntention = Convert.ToInt16(value);
        }

        /// <summary>
        /// Built from Term on first read and then cached. It is not rebuilt when Term is
        /// reassigned; the prepare methods write it back into Term.
        /// </summary>
        private TermVO CreditTermsInternal
        {
            get => _termVo ?? (_termVo = Term.CreateValueObject());
            set => _termVo = value;
        }

        /// <summary>
        /// Recomputed from the current financial lines on every read.
        /// </summary>
        public decimal? AmountForeign => GetExclusiveAmountForeignTotal(Lines.OfType<ISaleOrderFinancialLine>());

        /// <summary>
        /// The first read lazy-loads the property rows.
        /// </summary>
        public IDictionary<string, PropertyObject> Properties => PropertiesTrackingDictionary;

        public Guid? LifecycleUID { get; set; }


        /// <summary>
        /// Produces a copy through the protected copy constructor.
        /// </summary>
        public ISAPISaleOrder Clone()
        {
            return new SaleOrder(this);
        }

        /// <summary>
        /// Another name for Description. Assigning null here stores an empty string, whereas
        /// setting Description to null stores null.
        /// </summary>
        [MapPropertyFrom("Description")]
        public string EventId
        {
            get => Description;
            set => Description = value ?? String.Empty;
        }


        /// <summary>
        /// With a separate sequence, ordinary orders draw from SaleOrder; without one, they fall
        /// back to the parameterless overload and share SaleOrderQuote. Miscellaneous vouchers use
        /// MiscellaneousSaleOrder either way.
        /// </summary>
        public VALNEVIK.Huxley.API.Enums.IdentifierSequenceEventType GetIdentifierSequenceEventType(bool useSeparateSequence)
        {
            return useSeparateSequence == false
                ? GetIdentifierSequenceEventType()
                : this.IsMiscellaneousVoucher()
                    ? VALNEVIK.Huxley.API.Enums.IdentifierSequenceEventType.MiscellaneousSaleOrder
                    : VALNEVIK.Huxley.API.Enums.IdentifierSequenceEventType.SaleOrder;
        }

        /// <summary>
        /// Ordinary orders get SaleOrderQuote here.
        /// </summary>
        public VALNEVIK.Huxley.API.Enums.IdentifierSequenceEventType GetIdentifierSequenceEventType()
        {
            return this.IsMiscellaneousVoucher()
                ? VALNEVIK.Huxley.API.Enums.IdentifierSequenceEventType.MiscellaneousSaleOrder
                : VALNEVIK.Huxley.API.Enums.IdentifierSequenceEventType.SaleOrderQuote;
        }


        /// <summary>
        /// The base Id is the mapped primary key.
        /// </summary>
        public override int Id => RecordID;


        /// <summary>
        /// Recomputed from the credit terms and DateOccurred on every read.
        /// </summary>
        public DateTime DiscountDate => CreditTermsInternal.GetDiscountDate(DateOccurred);

        /// <summary>
        /// The wrapper is built once, but its delegate re-reads InclusiveAmount each time, so the
        /// discount follows the current lines.
        /// </summary>
        public IAmount DiscountAmount
        {
            get
            {
                if (_discountAmount == null)
                {
                    _discountAmount = new Amount(() => CreditTermsInternal.GetDiscountAmount(InclusiveAmount.ValueInLocalCurrency));
                }
                return _discountAmount;
            }
        }


        /// <summary>
        /// Recomputed from the credit terms and DateOccurred on every read.
        /// </summary>
        public DateTime DueDate => CreditTermsInternal.GetDueDate(DateOccurred);

        /// <summary>
        /// Built once. It reads and writes AllocatedAmount through its property, so writes are
        /// validated and raise events.
        /// </summary>
        IMutableAmount IOrderVoucher.PaidToDate
        {
            get
            {
                if (_paidToDateAmount == null)
                {
                    InitializePaidToDateAmount();
                }

                return _paidToDateAmount;
            }
        }


        decimal IOrderVoucher.PaidToDateForeign
        {
            get => AllocatedAmountForeign;
            set => AllocatedAmountForeign = value;
        }


        /// <summary>
        /// Alias for BackOrderedSaleEventId, going through its setter.
        /// </summary>
        public int? BackOrderedEventId
        {
            get => BackOrderedSaleEventId;
            set => BackOrderedSaleEventId = value;
        }


        /// <summary>
        /// Item and plain order lines fill their own inclusive unit amounts. Time-billing lines are
        /// handled here, and only when theirs is still null.
        /// </summary>
        public void SetNullInclusiveUnitAmounts()
        {
            Lines.OfType<ISaleOrderItemLine>().ForEach(x => x.SetUnitAmountInclusive());
            Lines.OfType<ISaleOrderLine>().ForEach(x => x.SetUnitAmountInclusive());

            foreach (var timeBillingLine in Lines.OfType<ISaleOrderTimeBillingLine>())
            {
                if (!timeBillingLine.UnitAmountInclusive.HasValue)
                {
                    // With no tax transaction, or with zero units, the exclusive unit amount is
                    // copied unchanged; the zero check also prevents division by zero.
                    if (timeBillingLine.TaxTransaction != null && timeBillingLine.UnitCount != 0)
                    {
                        // Adds the line's effective tax to UnitAmount and divides by UnitCount, so
                        // 200 plus 20 over 4 units gives 55.
                        timeBillingLine.UnitAmountInclusive = (timeBillingLine.UnitAmount.Value + timeBillingLine.TaxTransaction.EffectiveTaxAmount.Value) / timeBillingLine.UnitCount;
                    }
                    else
                    {
                        timeBillingLine.UnitAmountInclusive = timeBillingLine.UnitAmount.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the cached value object, so edits made through it reach Term only when a prepare
        /// method runs.
        /// </summary>
        public ITerm CreditTerms => CreditTermsInternal;

        IAmount ITransferEvent.Amount => (this as IBaseTransferEventBase).Amount;

        /// <summary>
        /// Rebuilds the wrapper on each read; the wrapper itself sums the financial lines every
        /// time its value is read.
        /// </summary>
        IAmount IBaseTransferEventBase.Amount
        {
            get
            {
                InitializeAmount();

                return _amount;
            }
        }


        /// <summary>
        /// Forwards to the IShipping implementation, sharing its null and conversion rules.
        /// </summary>
        public DocumentAction DocumentActionIntended
        {
            get => (this as IShipping).DocumentActionIntended;
            set => (this as IShipping).DocumentActionIntended = value;
        }


        /// <summary>
        /// Casts the stored int without checking that it is a defined value.
        /// </summary>
        public DocumentAction DocumentActionPerformed => (DocumentAction)DeliveryAction;


        /// <summary>
        /// Lets DocumentActionHelper compute the next intended and performed actions from the
        /// action just done and the current pair. A null intention is passed as the enum value 0.
        /// </summary>
        public void UpdateActionPerformed(DocumentAction documentActionPerformed)
        {
            var nextActions = DocumentActionHelper.GetNextActionIntended(
                documentActionPerformed,
                (DocumentAction)DeliveryIntention.GetValueOrDefault(),
                (DocumentAction)DeliveryAction);

            // Both results go through the setters, so each raises its own events and requests
            // change detection.
            DeliveryIntention = (int)nextActions.Item1;

            DeliveryAction = (int)nextActions.Item2;
        }


        /// <summary>
        /// Built on first read; its delegate sums the tax from the current lines each time.
        /// </summary>
        IAmount IVoucher.EffectiveTaxAmount
        {
            get
            {
                if (_effectiveTaxAmount == null)
                {
                    InitializeEffectiveTaxAmount();
                }
                return _effectiveTaxAmount;
            }
        }

        /// <summary>
        /// Recomputed from the taxable lines on every read.
        /// </summary>
        public decimal EffectiveTaxAmountForeign => GetEffectiveTaxAmountForeignTotal(Lines.OfType<ITaxableLine>());

        int? ISaleOrder.ActivitySlipTransactionId { get => ActivitySlipTransactionId; set => ActivitySlipTransactionId = value; }

        /// <summary>
        /// Ties the wrapper to AllocatedAmount in both directions.
        /// </summary>
        private void InitializePaidToDateAmount()
        {
            _paidToDateAmount = new MutableAmount(
                                    () => AllocatedAmount,
                                    v => AllocatedAmount = v);
        }

        /// <summary>
        /// The delegate re-sums the financial lines in local currency on each read.
        /// </summary>
        private void InitializeAmount()
        {
            _amount = new Amount(() => GetExclusiveAmountTotal(Lines.OfType<ISaleOrderFinancialLine>()));
        }

        /// <summary>
        /// The delegate re-sums the lines' effective tax in local currency on each read.
        /// </summary>
        private void InitializeEffectiveTaxAmount()
        {
            _effectiveTaxAmount = new Amount(() => GetEffectiveTaxAmountTotal(Lines.OfType<ITaxableLine>()));
        }

        /// <summary>
        /// Prepares a new order for saving: the base step first, then tax dates, the line facet,
        /// credit terms, property rows and finally the cached totals.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();

            // Each financial line's tax transaction takes the order date. The cast to
            // ISAPITaxTransaction throws if a transaction does not implement that interface.
            Lines.OfType<ISaleOrderFinancialLine>()
                .Where(l => l.TaxTransaction != null)
                .Select(l => l.TaxTransaction)
                .Cast<ISAPITaxTransaction>()
                .ForEach(t => t.Date = DateOccurred);

            _lineCollectionFacet.PrepareForInsert();

            // Writes the credit-terms value object back onto the Term entity, so edits made
            // through CreditTerms reach the stored term.
            Entities.Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);

            // Rows are created only when the dictionary has been built, and they are added to the
            // existing rows rather than replacing them.
            if (_propertiesEtd != null)
            {
                SaleOrderProperty.AddRange(_propertiesEtd.Select(p => Entities.SaleOrderProperty.CreateSaleOrderProperty(p.Key, p.Value)));
            }

            // The totals come from the lines as they stand after the steps above; the setters
            // apply the precision checks.
            CachedAmount = (this as IBaseTransferEventBase).Amount.Value;
            CachedTaxAmount = (this as IVoucher).EffectiveTaxAmount.Value;
            // Foreign totals are cached only for foreign sales; a null AmountForeign becomes 0.
            if (IsForeignSale)
            {
                CachedAmountForeign = (this as IBaseTransferEventBase).AmountForeign.GetValueOrDefault();
                CachedTaxAmountForeign = (this as IVoucher).EffectiveTaxAmountForeign;
            }
        }

        /// <summary>
        /// Entities to attach, in order: the base list, the facet's lines (given the Term), then
        /// the property rows.
        /// </summary>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            IEnumerable<IPersistable> saleOrderProperty = SaleOrderProperty.Cast<IPersistable>();

            return base.GetListForAttach()
                .Concat(_lineCollectionFacet.GetListForAttach(Term))
                .Concat(saleOrderProperty);
        }

        /// <summary>
        /// Covers the same ground as insert, but writes the terms before the lines, replaces the
        /// property rows wholesale, and does not restamp tax dates.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            Entities.Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);

            _lineCollectionFacet.PrepareForUpdate();

            PreparePropertiesForUpdate();

            CachedAmount = (this as IBaseTransferEventBase).Amount.Value;
            CachedTaxAmount = (this as IVoucher).EffectiveTaxAmount.Value;
            if (IsForeignSale)
            {
                CachedAmountForeign = (this as IBaseTransferEventBase).AmountForeign.GetValueOrDefault();
                CachedTaxAmountForeign = (this as IVoucher).EffectiveTaxAmountForeign;
            }
        }

        /// <summary>
        /// Merges the line changes, then this order's property inserts and deletes, then the base
        /// changes.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return _lineCollectionFacet.GetChangeListForUpdate()
                .MergeWith(_updateChangeList)
                .MergeWith(base.GetChangeListForUpdate());
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // Queues the current property rows for deletion before merging, so they go out
            // together with the line and base deletions.
            PreparePropertiesForDelete();

            return _lineCollectionFacet.GetChangeListForDelete()
                .MergeWith(_updateChangeList)
                .MergeWith(base.GetChangeListForDelete());
        }

        /// <summary>
        /// Fills the dictionary from the stored rows; reading SaleOrderProperty triggers lazy
        /// loading.
        /// </summary>
        private void LazyLoadProperties()
        {
            foreach (var saleOrderProperties in SaleOrderProperty)
            {
                ((IDictionary<string, PropertyObject>)_propertiesEtd)[saleOrderProperties.Name] = saleOrderProperties;
            }
        }

        /// <summary>
        /// When the dictionary has been built, replaces the stored properties wholesale: current
        /// rows are queued for delete, the collection is cleared and refilled from the dictionary,
        /// and the new rows are queued for insert. For example, rows {A} with dictionary {A, B}
        /// produce one delete and two inserts.
        /// </summary>
        private void PreparePropertiesForUpdate()
        {
            if (_propertiesEtd != null)
            {
                PreparePropertiesForDelete();

                SaleOrderProperty.Clear();

                SaleOrderProperty.AddRange(_propertiesEtd.Select(p => Entities.SaleOrderProperty.CreateSaleOrderProperty(p.Key, p.Value)));

                _updateChangeList.InsertList.AddRange(SaleOrderProperty);
            }
        }

        /// <summary>
        /// Queues every current property row for deletion.
        /// </summary>
        private void PreparePropertiesForDelete()
        {
            _updateChangeList.DeleteList.AddRange(SaleOrderProperty);
        }

        /// <summary>
        /// The facet's tracked list, with its full tracking type.
        /// </summary>
        public EntityTrackingCollection<ISaleOrderLineBase, ISAPISaleOrderLineBase, SaleOrderLineBase> TrackingLines => _lineCollectionFacet.Lines;


        /// <summary>
        /// The same tracked list as TrackingLines, typed as a plain list.
        /// </summary>
        public IList<ISaleOrderLineBase> Lines => _lineCollectionFacet.Lines;

        /// <summary>
        /// Only stored here and carried over by Copy; code elsewhere reads it.
        /// </summary>
        public bool UseSuppliedUid { get; set; }
    }
}
