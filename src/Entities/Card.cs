/*
 * Maps a row of the Card table to an entity object that raises change notifications and lets
 * persistence services hook in. Every scalar setter takes the same path: return if the value is
 * unchanged, raise PropertyChanging, store the field, raise PropertyChanged, then ask the injected
 * change-detection service to rescan. Navigation getters first let the lazy loader and the load
 * invoker, when they are present, fill the backing field before returning it. Child collections
 * are NotifyingHashSet instances tied to attach/detach callbacks that set or clear each child's
 * back-reference. The three service fields are filled through IEntityServices.SetServices and
 * emptied by ClearServices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable()]
    [Table("Card")]
    public partial class Card : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
    {
      #region Backing Fields

      /// <summary>
      /// Primary key value. Related code reads it through IEntityServices.RealId, and ResetEntityId
      /// zeroes it without raising any change event.
      /// </summary>
      private int _RecordID;
      /// <summary>
      /// Holds the numeric value of the API CardType enum. OnCreated starts every new card as
      /// Customer.
      /// </summary>
      private Int16 _CardType;
			/// <summary>
			/// Row-version bytes, treated as the concurrency token because of the Timestamp
			/// attribute on ChangeCtr.
			/// </summary>
			private byte[] _ChangeCtr;
			private string _Name;
			private string _Name2;
			private string _CardIdentifier;
			private bool _IsVisible;
			private bool _IsIndividual;
			/// <summary>
			/// Nullable. When a non-null value is assigned through the property, it must fall
			/// within the SQL datetime range checked in HistoryAssociatedSince.
			/// </summary>
			private DateTime? _HistoryAssociatedSince;
			/// <summary>
			/// Foreign key for Currency. The private Currency setter writes this field directly
			/// from the currency's RealId.
			/// </summary>
			private int? _ForeignCurrencyId;
			private string _Notes;
			/// <summary>
			/// Foreign key for PaymentDetails, kept in step by that navigation's setter.
			/// </summary>
			private int? _PaymentDetailsId;
			private int? _EmployeePaymentMethod;
			private string _CompanyName;
			private bool _DisplayInLocalCurrency;
			private Guid? _UID;
			/// <summary>
			/// Created and LastModified both start from the same clock reading in OnCreated.
			/// </summary>
			private DateTime _Created;
			private DateTime _LastModified;
      /// <summary>
      /// Marked NonSerialized, so a deserialized card has no loaded Currency even though
      /// ForeignCurrencyId survives. _PaymentDetails carries no such mark.
      /// </summary>
      [NonSerialized]
      private Currency _Currency;
      private PaymentDetails _PaymentDetails;
      /// <summary>
      /// The constructor assigns a NotifyingHashSet to every collection field, so none of them is
      /// null on a new card unless a collection setter later stores null.
      /// </summary>
      private ICollection<BaseTransferEvent> _BaseTransferEvent;
      private ICollection<CardAddress> _CardAddress;
      private ICollection<CardBalanceAndHistory> _CardBalanceAndHistory;
      private ICollection<CardCustomFieldValue> _CardCustomFieldValue;
      private ICollection<CardCustomListValue> _CardCustomListValue;
      private ICollection<CardRegister> _CardRegister;
      private ICollection<CardTagMapping> _CardTagMapping;
      private ICollection<ContactLog> _ContactLog;
      private ICollection<CustomerSellingDetails> _CustomerSellingDetails;
      private ICollection<CustomerSellingDetails> _CustomerSellingDetails_Employee;
      private ICollection<EmployeePayAllocation> _EmployeePayAllocation;
      private ICollection<EmployeePaymentTemplate> _EmployeePaymentTemplate;
      private ICollection<EmployeePayrollDetails> _EmployeePayrollDetails;
      private ICollection<Job> _Job;
      private ICollection<PayRunTimesheetSelection> _PayRunTimesheetSelection;
      private ICollection<SupplierBuyingDetails> _SupplierBuyingDetails;
      private ICollection<SupplierPaymentDetails> _SupplierPaymentDetails;
      private ICollection<CardBalanceForeign> _CardBalanceForeign;

      #endregion

      #region Lazy-loading and business logic intialisation

      /// <summary>
      /// All three service fields are NonSerialized. After deserialization they are null, so
      /// getters return the raw fields and setters skip change detection until SetServices runs
      /// again.
      /// </summary>
      [NonSerialized]
      protected ILazyLoader _LazyLoader;
      [NonSerialized]
      protected ILoadInvoker _LoadInvoker;
      [NonSerialized]
      protected IForceDetectChanges _ForceDetectChanges;

      /// <summary>
      /// Sets defaults by writing fields directly instead of going through setters, so no change
      /// events fire and no change detection is requested for them. It then subscribes the card to
      /// its own PropertyChanged event, so each later property change also reaches
      /// OnPropertyChangedEvent.
      /// </summary>
      private void OnCreated()
      {
          this._CardIdentifier = Languages.DefaultCardId;
          // The cast to short fits the enum value into the Int16 column.
          this._CardType = (short)VALNEVIK.Huxley.API.Entities.CardType.Customer;

          // Text fields start empty rather than null. CompanyName is not set here, so it stays
          // null on a new card.
          this._Name = String.Empty;
          this._Name2 = String.Empty;
          this._Notes = String.Empty;
          this._IsIndividual = false;
          // New cards are visible and not individuals by default. DisplayInLocalCurrency keeps its
          // false default.
          this._IsVisible = true;
          // A fresh Guid is generated here, so each new card has its own UID before it is ever
          // saved.
          this._UID = Guid.NewGuid();

          // A single reading feeds both stamps, so a freshly built card has Created equal to
          // LastModified.
          DateTime dtNow = DateUtility.NowForServices();
          this._Created = dtNow;
          this._LastModified = dtNow;

          this.PropertyChanged += OnPropertyChangedEvent;
      }

        #endregion // Lazy-loading

        /// <summary>
        /// Builds every child collection, each tied to this card and to its attach/detach pair,
        /// then applies defaults through OnCreated.
        /// </summary>
        public Card()
        {
            // Navigation references start null. Their getters may fill them later through the lazy
            // loader.
            this._Currency = null;
            this._PaymentDetails = null;
            this._BaseTransferEvent = new NotifyingHashSet<BaseTransferEvent>(this, attach_BaseTransferEvent, detach_BaseTransferEvent);
            this._CardAddress = new NotifyingHashSet<CardAddress>(this, attach_CardAddress, detach_CardAddress);
            this._CardBalanceAndHistory = new NotifyingHashSet<CardBalanceAndHistory>(this, attach_CardBalanceAndHistory, detach_CardBalanceAndHistory);
            this._CardCustomFieldValue = new NotifyingHashSet<CardCustomFieldValue>(this, attach_CardCustomFieldValue, detach_CardCustomFieldValue);
            this._CardCustomListValue = new NotifyingHashSet<CardCustomListValue>(this, attach_CardCustomListValue, detach_CardCustomListValue);
            this._CardRegister = new NotifyingHashSet<CardRegister>(this, attach_CardRegister, detach_CardRegister);
            this._CardTagMapping = new NotifyingHashSet<CardTagMapping>(this, attach_CardTagMapping, detach_CardTagMapping);
            this._ContactLog = new NotifyingHashSet<ContactLog>(this, attach_ContactLog, detach_ContactLog);
            this._CustomerSellingDetails = new NotifyingHashSet<CustomerSellingDetails>(this, attach_CustomerSellingDetails, detach_CustomerSellingDetails);
            // A second set of the same child type. Its callbacks set the child's SalesPerson
            // instead of its Card.
            this._CustomerSellingDetails_Employee = new NotifyingHashSet<CustomerSellingDetails>(this, attach_CustomerSellingDetails_Employee, detach_CustomerSellingDetails_Employee);
            this._EmployeePayAllocation = new NotifyingHashSet<EmployeePayAllocation>(this, attach_EmployeePayAllocation, detach_EmployeePayAllocation);
            this._EmployeePaymentTemplate = new NotifyingHashSet<EmployeePaymentTemplate>(this);
            this._EmployeePayrollDetails = new NotifyingHashSet<EmployeePayrollDetails>(this, attach_EmployeePayrollDetails, detach_EmployeePayrollDetails);
            this._Job = new NotifyingHashSet<Job>(this, attach_Job, detach_Job);
            this._PayRunTimesheetSelection = new NotifyingHashSet<PayRunTimesheetSelection>(this, attach_PayRunTimesheetSelection, detach_PayRunTimesheetSelection);
            this._SupplierBuyingDetails = new NotifyingHashSet<SupplierBuyingDetails>(this, attach_SupplierBuyingDetails, detach_SupplierBuyingDetails);
            this._SupplierPaymentDetails = new NotifyingHashSet<SupplierPaymentDetails>(this, attach_SupplierPaymentDetails, detach_SupplierPaymentDetails);
            this._CardBalanceForeign = new NotifyingHashSet<CardBalanceForeign>(this, attach_CardBalanceForeign, detach_CardBalanceForeign);
            // Called last, so the defaults and the PropertyChanged subscription are applied once
            // per construction, after all collections exist.
            OnCreated();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so defaults and collections exist before
        /// the loader and invoker are stored. Change detection is left unset here. SetServices can
        /// fill it later, and because SetServices only fills empty slots, these two services are
        /// kept.
        /// </summary>
        public Card(ILazyLoader lazyLoader, ILoadInvoker loadInvoker): this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }   

        #region Properties

		/// <summary>
		/// Every scalar setter in this region follows this shape. An unchanged value returns early
		/// with no events. Otherwise PropertyChanging fires while the old value is still stored,
		/// the field is replaced, PropertyChanged names the property, and the change-detection
		/// service, if any, is asked to rescan.
		/// </summary>
		[Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
			get
			{
				return this._RecordID;
			}
			set
			{
				if (this._RecordID != value)
				{
                    // Raising PropertyChanging before the assignment lets listeners read the old
                    // value. Raising PropertyChanged after it lets them read the new one.
                    SendPropertyChanging();
					this._RecordID = value;
                    SendPropertyChanged("RecordID");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("CardType")]
        public Int16 CardType
        {
			get
			{
				return this._CardType;
			}
			set
			{
				if (this._CardType != value)
				{
                    SendPropertyChanging();
					this._CardType = value;
                    SendPropertyChanged("CardType");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	/// <summary>
    	/// The Timestamp attribute marks this as the row-version concurrency token for Entity
    	/// Framework Core.
    	/// </summary>
    	[Mapped]
        [Column("ChangeCtr")]
        [Timestamp]
        public byte[] ChangeCtr
        {
			get
			{
				return this._ChangeCtr;
			}
			set
			{
				if (this._ChangeCtr != value)
				{
                    SendPropertyChanging();
					this._ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("Name")]
		[StringLength(255)]
        public string Name
        {
			get
			{
				return this._Name;
			}
			set
			{
				if (this._Name != value)
				{
                    SendPropertyChanging();
					this._Name = value;
                    SendPropertyChanged("Name");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("Name2")]
		[StringLength(255)]
        public string Name2
        {
			get
			{
				return this._Name2;
			}
			set
			{
				if (this._Name2 != value)
				{
                    SendPropertyChanging();
					this._Name2 = value;
                    SendPropertyChanged("Name2");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("CardIdentifier")]
		[StringLength(255)]
        public string CardIdentifier
        {
			get
			{
				return this._CardIdentifier;
			}
			set
			{
				if (this._CardIdentifier != value)
				{
                    SendPropertyChanging();
					this._CardIdentifier = value;
                    SendPropertyChanged("CardIdentifier");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("IsVisible")]
        public bool IsVisible
        {
			get
			{
				return this._IsVisible;
			}
			set
			{
				if (this._IsVisible != value)
				{
                    SendPropertyChanging();
					this._IsVisible = value;
                    SendPropertyChanged("IsVisible");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("IsIndividual")]
        public bool IsIndividual
        {
			get
			{
				return this._IsIndividual;
			}
			set
			{
				if (this._IsIndividual != value)
				{
                    SendPropertyChanging();
					this._IsIndividual = value;
                    SendPropertyChanged("IsIndividual");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	/// <summary>
    	/// Only a differing non-null value is range-checked. Assigning null or the current value
    	/// skips the check.
    	/// </summary>
    	[Mapped]
        [Column("HistoryAssociatedSince", TypeName="datetime")]
        public DateTime? HistoryAssociatedSince
        {
			get
			{
				return this._HistoryAssociatedSince;
			}
			set
			{
				if (this._HistoryAssociatedSince != value)
				{
					if (value.HasValue)
					{
	                    // These are the bounds of the SQL Server datetime type, matching the
	                    // column type. For example, default(DateTime) lies below
	                    // SqlDateTime.MinValue, so it throws here before any event fires and the
	                    // field stays unchanged.
	                    if (value.Value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue ||
	                        value.Value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
	                    {
	                        // The rejected value travels in the exception's argument array.
	                        throw new HuxleyDataException(ExceptionCodes.InvalidDateTime, "Invalid Date", new object[] { value });
	                    }						
					}
						
                    SendPropertyChanging();
					this._HistoryAssociatedSince = value;
                    SendPropertyChanged("HistoryAssociatedSince");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	/// <summary>
    	/// Setting this key directly leaves the Currency reference field as it is. Only the
    	/// Currency setter updates both.
    	/// </summary>
    	[Mapped]
        [Column("ForeignCurrencyId")]
        public int? ForeignCurrencyId
        {
			get
			{
				return this._ForeignCurrencyId;
			}
			set
			{
				if (this._ForeignCurrencyId != value)
				{
                    SendPropertyChanging();
					this._ForeignCurrencyId = value;
                    SendPropertyChanged("ForeignCurrencyId");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("Notes")]
		[StringLength(4000)]
        public string Notes
        {
			get
			{
				return this._Notes;
			}
			set
			{
				if (this._Notes != value)
				{
                    SendPropertyChanging();
					this._Notes = value;
                    SendPropertyChanged("Notes");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	/// <summary>
    	/// Setting this key directly neither changes the PaymentDetails reference nor edits any
    	/// Card collection. The PaymentDetails setter does all three.
    	/// </summary>
    	[Mapped]
        [Column("PaymentDetailsId")]
        public int? PaymentDetailsId
        {
			get
			{
				return this._PaymentDetailsId;
			}
			set
			{
				if (this._PaymentDetailsId != value)
				{
                    SendPropertyChanging();
					this._PaymentDetailsId = value;
                    SendPropertyChanged("PaymentDetailsId");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("EmployeePaymentMethod")]
        public int? EmployeePaymentMethod
        {
			get
			{
				return this._EmployeePaymentMethod;
			}
			set
			{
				if (this._EmployeePaymentMethod != value)
				{
                    SendPropertyChanging();
					this._EmployeePaymentMethod = value;
                    SendPropertyChanged("EmployeePaymentMethod");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("CompanyName")]
		[StringLength(255)]
        public string CompanyName
        {
			get
			{
				return this._CompanyName;
			}
			set
			{
				if (this._CompanyName != value)
				{
                    SendPropertyChanging();
					this._CompanyName = value;
                    SendPropertyChanged("CompanyName");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("DisplayInLocalCurrency")]
        public bool DisplayInLocalCurrency
        {
			get
			{
				return this._DisplayInLocalCurrency;
			}
			set
			{
				if (this._DisplayInLocalCurrency != value)
				{
                    SendPropertyChanging();
					this._DisplayInLocalCurrency = value;
                    SendPropertyChanged("DisplayInLocalCurrency");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("UID")]
        public Guid? UID
        {
			get
			{
				return this._UID;
			}
			set
			{
				if (this._UID != value)
				{
                    SendPropertyChanging();
					this._UID = value;
                    SendPropertyChanged("UID");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("Created", TypeName="datetime")]
        public DateTime Created
        {
			get
			{
				return this._Created;
			}
			set
			{
				if (this._Created != value)
				{
                    // Unlike HistoryAssociatedSince, this value cannot be null, so every differing
                    // assignment is checked. The throw comes before SendPropertyChanging, so a
                    // rejected date raises no events.
                    if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue ||
                        value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDateTime, "Invalid Date", new object[] { value });
                    }						
						
                    SendPropertyChanging();
					this._Created = value;
                    SendPropertyChanged("Created");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}


    	[Mapped]
        [Column("LastModified", TypeName="datetime")]
        public DateTime LastModified
        {
			get
			{
				return this._LastModified;
			}
			set
			{
				if (this._LastModified != value)
				{
                    // Same range rule and event order as Created.
                    if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue ||
                        value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDateTime, "Invalid Date", new object[] { value });
                    }						
						
                    SendPropertyChanging();
					this._LastModified = value;
                    SendPropertyChanged("LastModified");
                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}

    
    	/// <summary>
    	/// Private navigation. The getter lets the lazy loader fill _Currency by the name
    	/// "Currency" and then hands the field to the load invoker. When neither service is set, it
    	/// returns the field as is.
    	/// </summary>
    	[Mapped]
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
                if (_Currency != value)
                {
                    SendPropertyChanging();
                    _Currency = value;
                    SendPropertyChanged("Currency");
                    // Keeps ForeignCurrencyId in step by writing its backing field directly, so no
                    // separate ForeignCurrencyId change event is raised. A null currency clears
                    // the key.
                    if (value != null) _ForeignCurrencyId = (value as IEntityServices).RealId;
                    else _ForeignCurrencyId = new int?();
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }


    	/// <summary>
    	/// Reference to a PaymentDetails whose Card collection holds this card. The setter
    	/// maintains both sides and the foreign key.
    	/// </summary>
    	[Mapped]
        public PaymentDetails PaymentDetails
        {
            get 
            {
                // Same load-then-invoke order as the other navigation getters. With no services
                // set, the field is returned unchanged.
                _LazyLoader?.Load(this, "PaymentDetails");
                _LoadInvoker?.Invoke(_PaymentDetails);
                return _PaymentDetails;
            }
            set
            {
                PaymentDetails oldValue = this._PaymentDetails;
                if (oldValue != value)
                {
                    SendPropertyChanging();
                    // The field is cleared before the removal. If the removal calls back into this
                    // setter with null, the re-entrant call finds no change and returns instead of
                    // recursing.
                    if (oldValue != null)
                    {
                        this._PaymentDetails = null;
                        oldValue.Card.Remove(this);
                    }
                    // Stored before the Add, so a call back into this setter with the same value
                    // during the add is also a no-op. The foreign key then comes from the new
                    // parent's RealId.
                    this._PaymentDetails = value;
                    if (value != null)
                    {
                        value.Card.Add(this);
                        _PaymentDetailsId = (value as IEntityServices).RealId;
                    }
                    else _PaymentDetailsId = new int?();
                    // PropertyChanged is raised only after both sides and the foreign key are
                    // updated, so listeners see a consistent state.
                    SendPropertyChanged("PaymentDetails");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }


    	/// <summary>
    	/// Collection navigation pattern shared by every collection below. The getter asks the lazy
    	/// loader to load the navigation named by the string, which must match the property name,
    	/// then passes the set to the load invoker before returning it.
    	/// </summary>
    	[Mapped]
        public ICollection<BaseTransferEvent> BaseTransferEvent
        {
            get 
            {
                _LazyLoader?.Load(this, "BaseTransferEvent");
                _LoadInvoker?.Invoke(_BaseTransferEvent);
                return _BaseTransferEvent;
            }
            // Replacing a whole collection raises neither PropertyChanging nor PropertyChanged.
            // Services are injected only when the new value is a NotifyingHashSet, so a plain
            // collection or null is stored without that wiring, while change detection is still
            // requested.
            set
            {
                _BaseTransferEvent = value;
                (value as NotifyingHashSet<BaseTransferEvent>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<CardAddress> CardAddress
        {
            get 
            {
                _LazyLoader?.Load(this, "CardAddress");
                _LoadInvoker?.Invoke(_CardAddress);
                return _CardAddress;
            }
            set
            {
                _CardAddress = value;
                (value as NotifyingHashSet<CardAddress>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<CardBalanceAndHistory> CardBalanceAndHistory
        {
            get 
            {
                _LazyLoader?.Load(this, "CardBalanceAndHistory");
                _LoadInvoker?.Invoke(_CardBalanceAndHistory);
                return _CardBalanceAndHistory;
            }
            set
            {
                _CardBalanceAndHistory = value;
                (value as NotifyingHashSet<CardBalanceAndHistory>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<CardCustomFieldValue> CardCustomFieldValue
        {
            get 
            {
                _LazyLoader?.Load(this, "CardCustomFieldValue");
                _LoadInvoker?.Invoke(_CardCustomFieldValue);
                return _CardCustomFieldValue;
            }
            set
            {
                _CardCustomFieldValue = value;
                (value as NotifyingHashSet<CardCustomFieldValue>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<CardCustomListValue> CardCustomListValue
        {
            get 
            {
                _LazyLoader?.Load(this, "CardCustomListValue");
                _LoadInvoker?.Invoke(_CardCustomListValue);
                return _CardCustomListValue;
            }
            set
            {
                _CardCustomListValue = value;
                (value as NotifyingHashSet<CardCustomListValue>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<CardRegister> CardRegister
        {
            get 
            {
                _LazyLoader?.Load(this, "CardRegister");
                _LoadInvoker?.Invoke(_CardRegister);
                return _CardRegister;
            }
            set
            {
                _CardRegister = value;
                (value as NotifyingHashSet<CardRegister>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<CardTagMapping> CardTagMapping
        {
            get 
            {
                _LazyLoader?.Load(this, "CardTagMapping");
                _LoadInvoker?.Invoke(_CardTagMapping);
                return _CardTagMapping;
            }
            set
            {
                _CardTagMapping = value;
                (value as NotifyingHashSet<CardTagMapping>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<ContactLog> ContactLog
        {
            get 
            {
                _LazyLoader?.Load(this, "ContactLog");
                _LoadInvoker?.Invoke(_ContactLog);
                return _ContactLog;
            }
            set
            {
                _ContactLog = value;
                (value as NotifyingHashSet<ContactLog>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<CustomerSellingDetails> CustomerSellingDetails
        {
            get 
            {
                _LazyLoader?.Load(this, "CustomerSellingDetails");
                _LoadInvoker?.Invoke(_CustomerSellingDetails);
                return _CustomerSellingDetails;
            }
            set
            {
                _CustomerSellingDetails = value;
                (value as NotifyingHashSet<CustomerSellingDetails>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	/// <summary>
    	/// Holds CustomerSellingDetails rows that point to this card as SalesPerson. This is
    	/// separate from CustomerSellingDetails above, where the card is the child's Card.
    	/// </summary>
    	[Mapped]
        public ICollection<CustomerSellingDetails> CustomerSellingDetails_Employee
        {
            get 
            {
                _LazyLoader?.Load(this, "CustomerSellingDetails_Employee");
                _LoadInvoker?.Invoke(_CustomerSellingDetails_Employee);
                return _CustomerSellingDetails_Employee;
            }
            set
            {
                _CustomerSellingDetails_Employee = value;
                (value as NotifyingHashSet<CustomerSellingDetails>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<EmployeePayAllocation> EmployeePayAllocation
        {
            get 
            {
                _LazyLoader?.Load(this, "EmployeePayAllocation");
                _LoadInvoker?.Invoke(_EmployeePayAllocation);
                return _EmployeePayAllocation;
            }
            set
            {
                _EmployeePayAllocation = value;
                (value as NotifyingHashSet<EmployeePayAllocation>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<EmployeePaymentTemplate> EmployeePaymentTemplate
        {
            get 
            {
                _LazyLoader?.Load(this, "EmployeePaymentTemplate");
                _LoadInvoker?.Invoke(_EmployeePaymentTemplate);
                return _EmployeePaymentTemplate;
            }
            set
            {
                _EmployeePaymentTemplate = value;
                (value as NotifyingHashSet<EmployeePaymentTemplate>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<EmployeePayrollDetails> EmployeePayrollDetails
        {
            get 
            {
                _LazyLoader?.Load(this, "EmployeePayrollDetails");
                _LoadInvoker?.Invoke(_EmployeePayrollDetails);
                return _EmployeePayrollDetails;
            }
            set
            {
                _EmployeePayrollDetails = value;
                (value as NotifyingHashSet<EmployeePayrollDetails>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<Job> Job
        {
            get 
            {
                _LazyLoader?.Load(this, "Job");
                _LoadInvoker?.Invoke(_Job);
                return _Job;
            }
            set
            {
                _Job = value;
                (value as NotifyingHashSet<Job>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<PayRunTimesheetSelection> PayRunTimesheetSelection
        {
            get 
            {
                _LazyLoader?.Load(this, "PayRunTimesheetSelection");
                _LoadInvoker?.Invoke(_PayRunTimesheetSelection);
                return _PayRunTimesheetSelection;
            }
            set
            {
                _PayRunTimesheetSelection = value;
                (value as NotifyingHashSet<PayRunTimesheetSelection>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<SupplierBuyingDetails> SupplierBuyingDetails
        {
            get 
            {
                _LazyLoader?.Load(this, "SupplierBuyingDetails");
                _LoadInvoker?.Invoke(_SupplierBuyingDetails);
                return _SupplierBuyingDetails;
            }
            set
            {
                _SupplierBuyingDetails = value;
                (value as NotifyingHashSet<SupplierBuyingDetails>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<SupplierPaymentDetails> SupplierPaymentDetails
        {
            get 
            {
                _LazyLoader?.Load(this, "SupplierPaymentDetails");
                _LoadInvoker?.Invoke(_SupplierPaymentDetails);
                return _SupplierPaymentDetails;
            }
            set
            {
                _SupplierPaymentDetails = value;
                (value as NotifyingHashSet<SupplierPaymentDetails>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


    	[Mapped]
        public ICollection<CardBalanceForeign> CardBalanceForeign
        {
            get 
            {
                _LazyLoader?.Load(this, "CardBalanceForeign");
                _LoadInvoker?.Invoke(_CardBalanceForeign);
                return _CardBalanceForeign;
            }
            set
            {
                _CardBalanceForeign = value;
                (value as NotifyingHashSet<CardBalanceForeign>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }


        /// <summary>
        /// Returns the raw key, zero until one is assigned. The Currency and PaymentDetails setters
        /// here read this same member on those entities to fill this card's foreign keys.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return _RecordID;  }
        }

        #endregion // Properties

        #region INotifyPropertyChanging/Changed: Objects that affect parent property is sent during the change.

        /// <summary>
        /// Field-level NonSerialized keeps subscribers out of serialization. The handler added in
        /// OnCreated therefore does not survive a serialize/deserialize round trip.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Always passes the one shared args object with an empty property name. PropertyChanging
        /// listeners therefore learn that something is about to change but not what. The attach and
        /// detach callbacks raise it too.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Unlike SendPropertyChanging, this creates new args naming the property. It reaches
        /// OnPropertyChangedEvent through the subscription made in OnCreated.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Static and shared by all cards, since the args carry no per-change data.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        #endregion // INotifyPropertyChanging/Changed

        #region Behaviours on child modification

        /// <summary>
        /// Each attach callback is handed to the NotifyingHashSet of the matching collection. It
        /// raises PropertyChanging on the card and points the child at this card, while each detach
        /// callback raises the same event and sets that reference to null. None of them raises
        /// PropertyChanged or requests change detection on the card.
        /// </summary>
        private void attach_BaseTransferEvent(BaseTransferEvent entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_BaseTransferEvent(BaseTransferEvent entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_CardAddress(CardAddress entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_CardAddress(CardAddress entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_CardBalanceAndHistory(CardBalanceAndHistory entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_CardBalanceAndHistory(CardBalanceAndHistory entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_CardCustomFieldValue(CardCustomFieldValue entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_CardCustomFieldValue(CardCustomFieldValue entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_CardCustomListValue(CardCustomListValue entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_CardCustomListValue(CardCustomListValue entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_CardRegister(CardRegister entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_CardRegister(CardRegister entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_CardTagMapping(CardTagMapping entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_CardTagMapping(CardTagMapping entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_ContactLog(ContactLog entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_ContactLog(ContactLog entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_CustomerSellingDetails(CustomerSellingDetails entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_CustomerSellingDetails(CustomerSellingDetails entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        /// <summary>
        /// This pair sets SalesPerson rather than Card, which is what separates the second
        /// CustomerSellingDetails collection from the first.
        /// </summary>
        private void attach_CustomerSellingDetails_Employee(CustomerSellingDetails entity)
        {
            SendPropertyChanging();
            entity.SalesPerson = this;
        }

        private void detach_CustomerSellingDetails_Employee(CustomerSellingDetails entity)
        {
            SendPropertyChanging();
            entity.SalesPerson = null;
        }

        private void attach_EmployeePayAllocation(EmployeePayAllocation entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_EmployeePayAllocation(EmployeePayAllocation entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_EmployeePayrollDetails(EmployeePayrollDetails entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_EmployeePayrollDetails(EmployeePayrollDetails entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_Job(Job entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_Job(Job entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_PayRunTimesheetSelection(PayRunTimesheetSelection entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_PayRunTimesheetSelection(PayRunTimesheetSelection entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_SupplierBuyingDetails(SupplierBuyingDetails entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_SupplierBuyingDetails(SupplierBuyingDetails entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_SupplierPaymentDetails(SupplierPaymentDetails entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_SupplierPaymentDetails(SupplierPaymentDetails entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }

        private void attach_CardBalanceForeign(CardBalanceForeign entity)
        {
            SendPropertyChanging();
            entity.Card = this;
        }

        private void detach_CardBalanceForeign(CardBalanceForeign entity)
        {
            SendPropertyChanging();
            entity.Card = null;
        }



        /// <summary>
        /// Factories are invoked only for empty slots. Services passed to the constructor or set
        /// earlier are kept, and repeated calls do not replace them, so call ClearServices first to
        /// swap them.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null) _LazyLoader = lazyLoader();
            if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// After clearing, getters return their fields without loading and setters skip change
        /// detection until SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Every scalar, navigation and collection setter routes through here. With no service set,
        /// this does nothing.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null) _ForceDetectChanges.ForceDetectChanges();
        }

        /// <summary>
        /// Writes the field directly, so unlike the RecordID setter it raises no events and
        /// requests no change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = default(int);
        }

        #endregion // Behaviours on child modification
    }
}
