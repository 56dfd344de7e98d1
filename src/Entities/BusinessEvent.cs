/*
 * Maps a business event row and its related rows to an object that raises change notifications,
 * keeps both ends of each relationship in step, and queues dependent rows for saving. Most scalar
 * setters work in the same order: compare, raise PropertyChanging, assign, raise PropertyChanged
 * with the property name, then ask the injected change detector to rescan. Reference setters write
 * the matching foreign-key field from the target's RealId and update the target's inverse
 * collection, while the collection callbacks set the reference back on the child. A name-keyed
 * property dictionary is rebuilt from EventProperty rows in OnLoaded and turned back into rows by
 * the Prepare methods, whose queued rows the GetChangeList methods then return. Lazy loading, load
 * invocation and change detection run through services that may be absent, and each of those calls
 * does nothing while its service is null.
 */
#pragma warning disable 1591

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
    using System.Linq.Expressions;
	
	using Microsoft.EntityFrameworkCore.Infrastructure;
	
	using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.BusinessLayer;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.API.Utilities;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.Services.API;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Services.API.Templates;
    using VALNEVIK.Huxley.Services.API.Validation;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;

    /// <summary>
    /// Mapped to the BusinessEvent table; RecordID is the key, ChangeCtr is the concurrency token,
    /// and Type is a discriminator whose value is fixed once the object exists.
    /// </summary>
    [Serializable, Table("BusinessEvent")]
    public class BusinessEvent : BusinessObject, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIBusinessEvent, IBusinessEventBase, IBusinessDocument, IForeignCurrencyDetails, IAggregateRoot, IBusinessObject, IDomainObject, IEquatable<IDomainObject>, INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, IRowVersion, IFinanciallyChangeableEvent, IOccurredEvent, IEventRoot, IEntityUidSupport, ILoadable, ILoadExecutor, IEntityTimeStampSupport
	{
		#region Constructors

		/// <summary>
		/// Runs last in the parameterless constructor. It writes fields directly rather than
		/// through setters, so building a new event raises no change events and calls no change
		/// detection. Every instance, including one built for loading or copying, starts with a
		/// fresh UID, the current service time as LastModified, and both edit flags true. Later
		/// assignments can overwrite all of these.
		/// </summary>
		private void OnCreated()
		{
			_UID = Guid.NewGuid();
			_LastModified = DateUtility.NowForServices();
			_IsEditable = true;
			_IsDeletable = true;
			this.PropertyChanged += OnPropertyChangedEvent;
		}
		
		/// <summary>
		/// Drops the incoming value and calls the parameterless virtual hook, so an override sees
		/// the old date still stored in _DateOccurred and can read it there.
		/// </summary>
		private void OnDateOccurredChanging(DateTime value)
		{
			this.OnDateOccurredChanging();
		}

		/// <summary>
		/// Holds the event's extra named values. CreatePropertiesFromDb fills it from EventProperty
		/// rows, and CreateDbProperties turns each entry back into a row when the event is saved.
		/// </summary>
		private EntityTrackingDictionary<string, PropertyObject, PropertyObject> _properties = new EntityTrackingDictionary<string, PropertyObject, PropertyObject>();
		/// <summary>
		/// The insert, update and delete lists are filled by the PreparePropertiesFor methods and
		/// merged with the base class lists in the matching GetChangeListFor method. Call the
		/// Prepare method before reading the change list.
		/// </summary>
		private ChangeList<IPersistable> _insertChangeList = new ChangeList<IPersistable>();
		private ChangeList<IPersistable> _updateChangeList = new ChangeList<IPersistable>();
		private ChangeList<IPersistable> _deleteChangeList = new ChangeList<IPersistable>();

		/// <summary>
		/// The reference fields start null. Each collection is a NotifyingHashSet given an attach
		/// and a detach callback, and those callbacks set or clear the child's back reference, so
		/// adding or removing a child also updates the child. The collections must exist before
		/// OnCreated and before any copy code that adds to them.
		/// </summary>
		public BusinessEvent() : base()
		{
			this._ReversalBusinessEvent = null;
			this._ConnectedBusinessEvent = null;
			this._BusinessEventTemplate = null;
			this._Currency = null;
			this._Category = null;
			this._Session = null;
			this._CustomerPayment = null;
			this._Record = new NotifyingHashSet<BusinessEvent>(this, attach_Record, detach_Record);
			this._ConnectedBusinessEvents = new NotifyingHashSet<BusinessEvent>(this, attach_ConnectedBusinessEvents, detach_ConnectedBusinessEvents);
			this._EventProperty = new NotifyingHashSet<EventProperty>(this, attach_EventProperty, detach_EventProperty);
			this._EInvoiceEvent = new NotifyingHashSet<EInvoiceEvent>(this, attach_EInvoiceEvent, detach_EInvoiceEvent);
			this._JournalTransaction = new NotifyingHashSet<JournalTransaction>(this, attach_JournalTransaction, detach_JournalTransaction);
			this._BusinessEventCustomerPayment = new NotifyingHashSet<BusinessEvent>(this, attach_BusinessEventCustomerPayment, detach_BusinessEventCustomerPayment);
			this._BusinessEventLifeTimeEvent = new NotifyingHashSet<BusinessEventLifeTimeEvent>(this, attach_BusinessEventLifeTimeEvent, detach_BusinessEventLifeTimeEvent);
			this._BankFeedRecordSuggestionDismissal = new NotifyingHashSet<BankFeedRecordSuggestionDismissal>(this, attach_BankFeedRecordSuggestionDismissal, detach_BankFeedRecordSuggestionDismissal);
			// Set on the field because the Type setter throws for any value other than the current
			// one.
			this._Type = 1;
			OnCreated();
		}

		/// <summary>
		/// Constructor that takes the loading services. It chains to the parameterless constructor
		/// first, so the collections, defaults and the PropertyChanged subscription are in place
		/// before the services are stored.
		/// </summary>
		public BusinessEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		#endregion

		#region Classes


		#endregion


		#region Foreign keys

		#endregion


		#region Properties

		/// <summary>
		/// Backing field for the key. ResetEntityId writes it directly, and RealId reads it
		/// directly.
		/// </summary>
		protected int _RecordID;

        [Mapped]
		[Key]
		[Column("RecordID")]
		public new int RecordID
		{
			get 
            {
                return _RecordID;
            }
			set
			{
                if (_RecordID != value)
                {
                    this.SendPropertyChanging();
                    _RecordID = value;
    				this.SendPropertyChanged("RecordID");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Concurrency token. For byte arrays, != compares references, so assigning a new array
		/// with the same bytes still counts as a change and raises the events.
		/// </summary>
		private byte[] _ChangeCtr;

        [Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get 
            {
                return _ChangeCtr;
            }
			set
			{
                if (_ChangeCtr != value)
                {
                    this.SendPropertyChanging();
                    _ChangeCtr = value;
    				this.SendPropertyChanged("ChangeCtr");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		protected int _Type;

		/// <summary>
		/// Name:Type - BusinessEvent
		/// </summary>
        [Mapped]
		[Column("Type")]
		public int Type
		{
			get
			{
				return _Type;			}
			set
			{
					// Assigning the current value does nothing, and any other value throws
					// HuxleyDataException. This guards against an edit that would turn the row
					// into another event kind.
					if ((_Type != value))
					{
						throw new HuxleyDataException(ExceptionCodes.InvalidDiscriminator, "Invalid Discriminator Value", value);
					}
			}
		}


		private DateTime _DateOccurred;

        [Mapped]
		[Column("DateOccurred", TypeName="datetime")]
		public DateTime DateOccurred
		{
			get 
            {
                return _DateOccurred;
            }
			set
			{
                if (_DateOccurred != value)
                {
					// Rejects dates outside the SQL Server datetime range before any event is
					// raised, so a rejected value leaves the object and its listeners untouched.
					if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
					{
						throw new HuxleyDataException(ExceptionCodes.InvalidDateTimeValue, "Invalid Date", value);
					}

                    // The hook runs before SendPropertyChanging. An override that throws stops the
                    // change before any listener is notified.
                    this.OnDateOccurredChanging(value);
                    this.SendPropertyChanging();
                    _DateOccurred = value;
    				this.SendPropertyChanged("DateOccurred");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		/// <summary>
		/// Optional column. CreateFromDynamic copies it only when the source contains the key.
		/// </summary>
		private int? _OnlinePaymentMethod;

        [Mapped]
		[Column("OnlinePaymentMethod")]
		public int? OnlinePaymentMethod
		{
			get 
            {
                return _OnlinePaymentMethod;
            }
			set
			{
                // Lifted comparison: null to null counts as equal, and null to a value counts as a
                // change.
                if ((_OnlinePaymentMethod != value))
                {
                    this.SendPropertyChanging();
                    _OnlinePaymentMethod = value;
    				this.SendPropertyChanged("OnlinePaymentMethod");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private string _Description;

        [Mapped]
		[StringLength(255)]
		[Column("Description")]
		public string Description
		{
			get 
            {
                return _Description;
            }
			set
			{
                if (_Description != value)
                {
                    this.SendPropertyChanging();
                    _Description = value;
    				this.SendPropertyChanged("Description");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private string _Memo;

        [Mapped]
		[StringLength(255)]
		[Column("Memo")]
		public string Memo
		{
			get 
            {
                return _Memo;
            }
			set
			{
                if (_Memo != value)
                {
                    this.SendPropertyChanging();
                    _Memo = value;
    				this.SendPropertyChanged("Memo");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private int? _CategoryId;

        [Mapped]
		[Column("CategoryId")]
		public int? CategoryId
		{
			get 
            {
                return _CategoryId;
            }
			set
			{
                if ((_CategoryId != value))
                {
                    this.SendPropertyChanging();
                    _CategoryId = value;
    				this.SendPropertyChanged("CategoryId");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private int? _SessionId;

        [Mapped]
		[Column("SessionId")]
		public int? SessionId
		{
			get 
            {
                return _SessionId;
            }
			set
			{
                if ((_SessionId != value))
                {
                    this.SendPropertyChanging();
                    _SessionId = value;
    				this.SendPropertyChanged("SessionId");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private int? _ForeignCurrencyId;

        [Mapped]
		[Column("ForeignCurrencyId")]
		public int? ForeignCurrencyId
		{
			get 
            {
                return _ForeignCurrencyId;
            }
			set
			{
                if ((_ForeignCurrencyId != value))
                {
                    this.SendPropertyChanging();
                    _ForeignCurrencyId = value;
    				this.SendPropertyChanged("ForeignCurrencyId");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private string _ForeignCurrencyCode;

        [Mapped]
		[StringLength(3)]
		[Column("ForeignCurrencyCode")]
		public string ForeignCurrencyCode
		{
			get 
            {
                return _ForeignCurrencyCode;
            }
			set
			{
                if (_ForeignCurrencyCode != value)
                {
                    this.SendPropertyChanging();
                    _ForeignCurrencyCode = value;
    				this.SendPropertyChanged("ForeignCurrencyCode");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private bool _DateOccurredIs13Period;

        [Mapped]
		[Column("DateOccurredIs13Period")]
		public bool DateOccurredIs13Period
		{
			get 
            {
                return _DateOccurredIs13Period;
            }
			set
			{
                if (_DateOccurredIs13Period != value)
                {
                    this.SendPropertyChanging();
                    _DateOccurredIs13Period = value;
    				this.SendPropertyChanged("DateOccurredIs13Period");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private string _Text01;

        [Mapped]
		[StringLength(255)]
		[Column("Text01")]
		public string Text01
		{
			get 
            {
                return _Text01;
            }
			set
			{
                if (_Text01 != value)
                {
                    this.SendPropertyChanging();
                    _Text01 = value;
    				this.SendPropertyChanged("Text01");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private string _Text02;

        [Mapped]
		[StringLength(255)]
		[Column("Text02")]
		public string Text02
		{
			get 
            {
                return _Text02;
            }
			set
			{
                if (_Text02 != value)
                {
                    this.SendPropertyChanging();
                    _Text02 = value;
    				this.SendPropertyChanged("Text02");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private string _Text03;

        [Mapped]
		[StringLength(255)]
		[Column("Text03")]
		public string Text03
		{
			get 
            {
                return _Text03;
            }
			set
			{
                if (_Text03 != value)
                {
                    this.SendPropertyChanging();
                    _Text03 = value;
    				this.SendPropertyChanged("Text03");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private int? _ReversalBusinessEventId;

        [Mapped]
		[Column("ReversalBusinessEventId")]
		public int? ReversalBusinessEventId
		{
			get 
            {
                return _ReversalBusinessEventId;
            }
			set
			{
                if ((_ReversalBusinessEventId != value))
                {
                    this.SendPropertyChanging();
                    _ReversalBusinessEventId = value;
    				this.SendPropertyChanged("ReversalBusinessEventId");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private int? _ConnectedBusinessEventId;

        [Mapped]
		[Column("ConnectedBusinessEventId")]
		public int? ConnectedBusinessEventId
		{
			get 
            {
                return _ConnectedBusinessEventId;
            }
			set
			{
                if ((_ConnectedBusinessEventId != value))
                {
                    this.SendPropertyChanging();
                    _ConnectedBusinessEventId = value;
    				this.SendPropertyChanged("ConnectedBusinessEventId");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private int? _SourceTemplateId;

        [Mapped]
		[Column("SourceTemplateId")]
		public int? SourceTemplateId
		{
			get 
            {
                return _SourceTemplateId;
            }
			set
			{
                if ((_SourceTemplateId != value))
                {
                    this.SendPropertyChanging();
                    _SourceTemplateId = value;
    				this.SendPropertyChanged("SourceTemplateId");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private bool _IsEditable;

        [Mapped]
		[Column("IsEditable")]
		public bool IsEditable
		{
			get 
            {
                return _IsEditable;
            }
			set
			{
                if (_IsEditable != value)
                {
                    this.SendPropertyChanging();
                    _IsEditable = value;
    				this.SendPropertyChanged("IsEditable");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private bool _IsDeletable;

        [Mapped]
		[Column("IsDeletable")]
		public bool IsDeletable
		{
			get 
            {
                return _IsDeletable;
            }
			set
			{
                if (_IsDeletable != value)
                {
                    this.SendPropertyChanging();
                    _IsDeletable = value;
    				this.SendPropertyChanged("IsDeletable");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private bool _IsSystem;

        [Mapped]
		[Column("IsSystem")]
		public bool IsSystem
		{
			get 
            {
                return _IsSystem;
            }
			set
			{
                if (_IsSystem != value)
                {
                    this.SendPropertyChanging();
                    _IsSystem = value;
    				this.SendPropertyChanged("IsSystem");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private decimal? _CurrencyExchangeRate;

        [Mapped]
		[Column("CurrencyExchangeRate")]
		public decimal? CurrencyExchangeRate
		{
			get 
            {
                return _CurrencyExchangeRate;
            }
			set
			{
                if (_CurrencyExchangeRate != value)
                {
					// The check is a trial conversion to decimal(19,8), which leaves eleven
					// integer digits. A value such as 123456789012 would fail it. The converted
					// result is thrown away, and the value as given is stored.
					if (value.HasValue)
					{
						try
						{
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 8);
						}
						catch (Exception exception)
						{
							// Any conversion failure is wrapped in HuxleyDataException with the
							// original exception inside, and the field stays unchanged.
							throw new HuxleyDataException(ExceptionCodes.InvalidDateTimeValue, exception);
						}
					}

                    this.SendPropertyChanging();
                    _CurrencyExchangeRate = value;
    				this.SendPropertyChanged("CurrencyExchangeRate");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private DateTime? _CachedLastPaymentDate;

        [Mapped]
		[Column("CachedLastPaymentDate", TypeName="datetime")]
		public DateTime? CachedLastPaymentDate
		{
			get 
            {
                return _CachedLastPaymentDate;
            }
			set
			{
                if(_CachedLastPaymentDate != value)
                {
					// Null is allowed and skips the range check. Only a present date must fall
					// within the SQL Server datetime range.
					if (value.HasValue)
					{
						if (value.Value < SqlDateTime.MinValue.Value || value.Value > SqlDateTime.MaxValue.Value)
						{
							throw new HuxleyDataException(ExceptionCodes.InvalidDateTimeValue, "Invalid Date", value);
						}
					}

                    this.SendPropertyChanging();
                    _CachedLastPaymentDate = value;
    				this.SendPropertyChanged("CachedLastPaymentDate");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private bool _IsExcludedFromReportablePayments;

        [Mapped]
		[Column("IsExcludedFromReportablePayments")]
		public bool IsExcludedFromReportablePayments
		{
			get 
            {
                return _IsExcludedFromReportablePayments;
            }
			set
			{
                if (_IsExcludedFromReportablePayments != value)
                {
                    this.SendPropertyChanging();
                    _IsExcludedFromReportablePayments = value;
    				this.SendPropertyChanged("IsExcludedFromReportablePayments");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private Guid? _UID;

        [Mapped]
		[Column("UID")]
		public Guid? UID
		{
			get 
            {
                return _UID;
            }
			set
			{
                if (_UID != value)
                {
                    this.SendPropertyChanging();
                    _UID = value;
    				this.SendPropertyChanged("UID");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private DateTime _LastModified;

        [Mapped]
		[Column("LastModified", TypeName="datetime")]
		public DateTime LastModified
		{
			get 
            {
                return _LastModified;
            }
			set
			{
                if (_LastModified != value)
                {
					if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
					{
						throw new HuxleyDataException(ExceptionCodes.InvalidDateTimeValue, "Invalid Date", value);
					}

                    this.SendPropertyChanging();
                    _LastModified = value;
    				this.SendPropertyChanged("LastModified");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private Guid? _LifecycleUID;

        [Mapped]
		[Column("LifecycleUID")]
		public Guid? LifecycleUID
		{
			get 
            {
                return _LifecycleUID;
            }
			set
			{
                if ((_LifecycleUID != value))
                {
                    this.SendPropertyChanging();
                    _LifecycleUID = value;
    				this.SendPropertyChanged("LifecycleUID");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private Guid? _TransactionUID;

        [Mapped]
		[Column("TransactionUID")]
		public Guid? TransactionUID
		{
			get 
            {
                return _TransactionUID;
            }
			set
			{
                if ((_TransactionUID != value))
                {
                    this.SendPropertyChanging();
                    _TransactionUID = value;
    				this.SendPropertyChanged("TransactionUID");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		private int? _CustomerPaymentId;

        [Mapped]
		[Column("CustomerPaymentId")]
		public int? CustomerPaymentId
		{
			get 
            {
                return _CustomerPaymentId;
            }
			set
			{
                if ((_CustomerPaymentId != value))
                {
                    this.SendPropertyChanging();
                    _CustomerPaymentId = value;
    				this.SendPropertyChanged("CustomerPaymentId");
	    			((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		#endregion

		#region Associations

		#region MToOne

		#region BusinessEvent_ReversalBusinessEvent

		private BusinessEvent _ReversalBusinessEvent;

		/// <summary>
		/// The loading services are not serialized, so a deserialized copy has none until
		/// SetServices installs them. Until then the lazy loads and load invocations in the getters
		/// do nothing.
		/// </summary>
		[System.NonSerialized]
		protected ILazyLoader _LazyLoader;

		[System.NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		/// <summary>
		/// While this is null, ForceDetectChanges does nothing. Setters still raise their events in
		/// that state.
		/// </summary>
		[System.NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

        [Mapped]
		public BusinessEvent ReversalBusinessEvent
		{
			// Asks the lazy loader to load the named navigation and then hands the current field
			// to the load invoker. Both steps are optional, and the field is returned whether or
			// not they ran.
			get
			{
                this._LazyLoader?.Load(this, "ReversalBusinessEvent");
                this._LoadInvoker?.Invoke(this._ReversalBusinessEvent);
                return _ReversalBusinessEvent;
			}
			set
			{
                // Keeps both sides in step. The old target loses this event from its Record
                // collection, and the new target gains it.
                BusinessEvent oldValue = _ReversalBusinessEvent;

                if (oldValue != value)
                {
                    this.SendPropertyChanging();

                    // The field is cleared before the old collection is told to remove this event.
                    // If the removal calls detach_Record, that call re-enters this setter with
                    // null, finds the field already null, and returns at once instead of
                    // recursing.
                    if (oldValue != null)
                    {
                        _ReversalBusinessEvent = null;
                        oldValue.Record.Remove(this);
                    }

                    _ReversalBusinessEvent = value;

                    if (value != null)
                    {
                        // The field already holds the new target. If the add calls attach_Record,
                        // the re-entered setter sees an equal value and does nothing.
                        value.Record.Add(this);
                        // The foreign key comes from the target's stored key. A target with
                        // RecordID 42 gives 42, and a target that has not been saved gives 0.
                        _ReversalBusinessEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ReversalBusinessEventId = null;
                    }

                    this.SendPropertyChanged("ReversalBusinessEvent");
    				((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		#endregion
		#region BusinessEvent_ConnectedBusinessEvent

		private BusinessEvent _ConnectedBusinessEvent;

        [Mapped]
		public BusinessEvent ConnectedBusinessEvent
		{
			get
			{
                this._LazyLoader?.Load(this, "ConnectedBusinessEvent");
                this._LoadInvoker?.Invoke(this._ConnectedBusinessEvent);
                return _ConnectedBusinessEvent;
			}
			set
			{
                BusinessEvent oldValue = _ConnectedBusinessEvent;

                // Same two-sided pattern as ReversalBusinessEvent, with ConnectedBusinessEvents as
                // the inverse collection and ConnectedBusinessEventId as the foreign key.
                if (oldValue != value)
                {
                    this.SendPropertyChanging();

                    if (oldValue != null)
                    {
                        _ConnectedBusinessEvent = null;
                        oldValue.ConnectedBusinessEvents.Remove(this);
                    }

                    _ConnectedBusinessEvent = value;

                    if (value != null)
                    {
                        value.ConnectedBusinessEvents.Add(this);
                        _ConnectedBusinessEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ConnectedBusinessEventId = null;
                    }

                    this.SendPropertyChanged("ConnectedBusinessEvent");
    				((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		#endregion
		#region BusinessEvent_SourceTemplate

		[NonSerialized]
		private BusinessEventTemplate _BusinessEventTemplate;

        [Mapped]
		private BusinessEventTemplate BusinessEventTemplate
		{
			get
			{
                this._LazyLoader?.Load(this, "BusinessEventTemplate");
                this._LoadInvoker?.Invoke(this._BusinessEventTemplate);
                return _BusinessEventTemplate;
			}
			set
			{
                if (_BusinessEventTemplate != value)
                {
                    this.SendPropertyChanging();
                    _BusinessEventTemplate = value;

                    this.SendPropertyChanged("BusinessEventTemplate");

                    if (value != null)
                    {
                        _SourceTemplateId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _SourceTemplateId = null;
                    }

    				((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		#endregion
		#region BusinessEvent_Currency

		[NonSerialized]
		private Currency _Currency;

        [Mapped]
		private Currency Currency
		{
			get
			{
                this._LazyLoader?.Load(this, "Currency");
                this._LoadInvoker?.Invoke(this._Currency);
                return _Currency;
			}
			set
			{
                if (_Currency != value)
                {
                    this.SendPropertyChanging();
                    _Currency = value;

                    this.SendPropertyChanged("Currency");

                    if (value != null)
                    {
                        _ForeignCurrencyId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ForeignCurrencyId = null;
                    }

    				((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		#endregion
		#region BusinessEvent_Category

		private Category _Category;

        [Mapped]
		public Category Category
		{
			get
			{
                this._LazyLoader?.Load(this, "Category");
                this._LoadInvoker?.Invoke(this._Category);
                return _Category;
			}
			set
			{
                Category oldValue = _Category;

                // Two-sided like the other references. The inverse here is the category's
                // BusinessEvent collection, and the key is CategoryId.
                if (oldValue != value)
                {
                    this.SendPropertyChanging();

                    if (oldValue != null)
                    {
                        _Category = null;
                        oldValue.BusinessEvent.Remove(this);
                    }

                    _Category = value;

                    if (value != null)
                    {
                        value.BusinessEvent.Add(this);
                        _CategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _CategoryId = null;
                    }

                    this.SendPropertyChanged("Category");
    				((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		#endregion
		#region BusinessEvent_Session

		[NonSerialized]
		private Session _Session;

        [Mapped]
		private Session Session
		{
			get
			{
                this._LazyLoader?.Load(this, "Session");
                this._LoadInvoker?.Invoke(this._Session);
                return _Session;
			}
			set
			{
                if (_Session != value)
                {
                    this.SendPropertyChanging();
                    _Session = value;

                    this.SendPropertyChanged("Session");

                    if (value != null)
                    {
                        _SessionId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _SessionId = null;
                    }

    				((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		#endregion
		#region BusinessEvent_CustomerPayment

		private BusinessEvent _CustomerPayment;

        [Mapped]
		public BusinessEvent CustomerPayment
		{
			get
			{
                this._LazyLoader?.Load(this, "CustomerPayment");
                this._LoadInvoker?.Invoke(this._CustomerPayment);
                return _CustomerPayment;
			}
			set
			{
                BusinessEvent oldValue = _CustomerPayment;

                // Two-sided self-reference. The payer's BusinessEventCustomerPayment collection
                // holds every event whose CustomerPayment is that payer.
                if (oldValue != value)
                {
                    this.SendPropertyChanging();

                    if (oldValue != null)
                    {
                        _CustomerPayment = null;
                        oldValue.BusinessEventCustomerPayment.Remove(this);
                    }

                    _CustomerPayment = value;

                    if (value != null)
                    {
                        value.BusinessEventCustomerPayment.Add(this);
                        _CustomerPaymentId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _CustomerPaymentId = null;
                    }

                    this.SendPropertyChanged("CustomerPayment");
    				((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		#endregion
		#endregion
			#region OneToMany

		#region BusinessEvent_Record

		/// <summary>
		/// Inverse of ReversalBusinessEvent: the events whose ReversalBusinessEventId points at
		/// this one.
		/// </summary>
		private ICollection<BusinessEvent> _Record;

        [Mapped]
		public ICollection<BusinessEvent> Record
		{
			get
			{
                this._LazyLoader?.Load(this, "Record");
                this._LoadInvoker?.Invoke(this._Record);
                return _Record;
			}
			// Replaces the whole collection. Only a NotifyingHashSet receives this entity's
			// services, and the set's members are not re-attached or detached here.
			set
			{
                _Record = value;
                (value as NotifyingHashSet<BusinessEvent>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Callback from the Record set when a child is added. It raises PropertyChanging on this
		/// event and then points the child at this event through the child's setter.
		/// </summary>
		private void attach_Record(BusinessEvent entity)
		{
            this.SendPropertyChanging();
			entity.ReversalBusinessEvent = this;
		}
		/// <summary>
		/// Callback on removal. Setting the child's reference to null clears the child's
		/// ReversalBusinessEventId through its setter.
		/// </summary>
		private void detach_Record(BusinessEvent entity)
		{
            this.SendPropertyChanging();
			entity.ReversalBusinessEvent = null;
		}

		#endregion
		#region BusinessEvent_ConnectedBusinessEvents

		private ICollection<BusinessEvent> _ConnectedBusinessEvents;

        [Mapped]
		public ICollection<BusinessEvent> ConnectedBusinessEvents
		{
			get
			{
                this._LazyLoader?.Load(this, "ConnectedBusinessEvents");
                this._LoadInvoker?.Invoke(this._ConnectedBusinessEvents);
                return _ConnectedBusinessEvents;
			}
			set
			{
                _ConnectedBusinessEvents = value;
                (value as NotifyingHashSet<BusinessEvent>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		private void attach_ConnectedBusinessEvents(BusinessEvent entity)
		{
            this.SendPropertyChanging();
			entity.ConnectedBusinessEvent = this;
		}
		private void detach_ConnectedBusinessEvents(BusinessEvent entity)
		{
            this.SendPropertyChanging();
			entity.ConnectedBusinessEvent = null;
		}

		#endregion
		#region BusinessEvent_EventProperty

		/// <summary>
		/// Stored rows behind the Properties dictionary. They are read in OnLoaded and replaced in
		/// bulk on update.
		/// </summary>
		private ICollection<EventProperty> _EventProperty;

        [Mapped]
		public ICollection<EventProperty> EventProperty
		{
			get
			{
                this._LazyLoader?.Load(this, "EventProperty");
                this._LoadInvoker?.Invoke(this._EventProperty);
                return _EventProperty;
			}
			set
			{
                _EventProperty = value;
                (value as NotifyingHashSet<EventProperty>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Sets the row's BusinessEvent reference, so the row follows this event when it is saved.
		/// </summary>
		private void attach_EventProperty(EventProperty entity)
		{
            this.SendPropertyChanging();
			entity.BusinessEvent = this;
		}
		private void detach_EventProperty(EventProperty entity)
		{
            this.SendPropertyChanging();
			entity.BusinessEvent = null;
		}

		#endregion
		#region BusinessEvent_EInvoiceEvent

		private ICollection<EInvoiceEvent> _EInvoiceEvent;

        [Mapped]
		public ICollection<EInvoiceEvent> EInvoiceEvent
		{
			get
			{
                this._LazyLoader?.Load(this, "EInvoiceEvent");
                this._LoadInvoker?.Invoke(this._EInvoiceEvent);
                return _EInvoiceEvent;
			}
			set
			{
                _EInvoiceEvent = value;
                (value as NotifyingHashSet<EInvoiceEvent>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		private void attach_EInvoiceEvent(EInvoiceEvent entity)
		{
            this.SendPropertyChanging();
			entity.BusinessEvent = this;
		}
		private void detach_EInvoiceEvent(EInvoiceEvent entity)
		{
            this.SendPropertyChanging();
			entity.BusinessEvent = null;
		}

		#endregion
		#region BusinessEvent_JournalTransaction

		/// <summary>
		/// Journal rows linked to this event, kept in step with each row's BusinessEvent reference
		/// by the callbacks below.
		/// </summary>
		private ICollection<JournalTransaction> _JournalTransaction;

        [Mapped]
		public ICollection<JournalTransaction> JournalTransaction
		{
			get
			{
                this._LazyLoader?.Load(this, "JournalTransaction");
                this._LoadInvoker?.Invoke(this._JournalTransaction);
                return _JournalTransaction;
			}
			set
			{
                _JournalTransaction = value;
                (value as NotifyingHashSet<JournalTransaction>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		private void attach_JournalTransaction(JournalTransaction entity)
		{
            this.SendPropertyChanging();
			entity.BusinessEvent = this;
		}
		private void detach_JournalTransaction(JournalTransaction entity)
		{
            this.SendPropertyChanging();
			entity.BusinessEvent = null;
		}

		#endregion
		#region BusinessEvent_CustomerPayment

		/// <summary>
		/// Inverse of CustomerPayment, holding the events that name this event as their payer.
		/// </summary>
		private ICollection<BusinessEvent> _BusinessEventCustomerPayment;

        [Mapped]
		public ICollection<BusinessEvent> BusinessEventCustomerPayment
		{
			get
			{
                this._LazyLoader?.Load(this, "BusinessEventCustomerPayment");
                this._LoadInvoker?.Invoke(this._BusinessEventCustomerPayment);
                return _BusinessEventCustomerPayment;
			}
			set
			{
                _BusinessEventCustomerPayment = value;
                (value as NotifyingHashSet<BusinessEvent>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		private void attach_BusinessEventCustomerPayment(BusinessEvent entity)
		{
            this.SendPropertyChanging();
			entity.CustomerPayment = this;
		}
		private void detach_BusinessEventCustomerPayment(BusinessEvent entity)
		{
            this.SendPropertyChanging();
			entity.CustomerPayment = null;
		}

		#endregion
		#region BusinessEvent_BusinessEventLifeTimeEvent

		/// <summary>
		/// Life-time event rows. PreparePropertiesForDelete queues them for deletion together with
		/// the event.
		/// </summary>
		private ICollection<BusinessEventLifeTimeEvent> _BusinessEventLifeTimeEvent;

        [Mapped]
		public ICollection<BusinessEventLifeTimeEvent> BusinessEventLifeTimeEvent
		{
			get
			{
                this._LazyLoader?.Load(this, "BusinessEventLifeTimeEvent");
                this._LoadInvoker?.Invoke(this._BusinessEventLifeTimeEvent);
                return _BusinessEventLifeTimeEvent;
			}
			set
			{
                _BusinessEventLifeTimeEvent = value;
                (value as NotifyingHashSet<BusinessEventLifeTimeEvent>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		private void attach_BusinessEventLifeTimeEvent(BusinessEventLifeTimeEvent entity)
		{
            this.SendPropertyChanging();
			entity.BusinessEvent = this;
		}
		private void detach_BusinessEventLifeTimeEvent(BusinessEventLifeTimeEvent entity)
		{
            this.SendPropertyChanging();
			entity.BusinessEvent = null;
		}

		#endregion
		#region BusinessEvent_BankFeedRecordSuggestionDismissal

		/// <summary>
		/// Dismissal rows linked to this event, kept in step through each row's BusinessEvent
		/// reference.
		/// </summary>
		private ICollection<BankFeedRecordSuggestionDismissal> _BankFeedRecordSuggestionDismissal;

        [Mapped]
		public ICollection<BankFeedRecordSuggestionDismissal> BankFeedRecordSuggestionDismissal
		{
			get
			{
                this._LazyLoader?.Load(this, "BankFeedRecordSuggestionDismissal");
                this._LoadInvoker?.Invoke(this._BankFeedRecordSuggestionDismissal);
                return _BankFeedRecordSuggestionDismissal;
			}
			set
			{
                _BankFeedRecordSuggestionDismissal = value;
                (value as NotifyingHashSet<BankFeedRecordSuggestionDismissal>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		private void attach_BankFeedRecordSuggestionDismissal(BankFeedRecordSuggestionDismissal entity)
		{
            this.SendPropertyChanging();
			entity.BusinessEvent = this;
		}
		private void detach_BankFeedRecordSuggestionDismissal(BankFeedRecordSuggestionDismissal entity)
		{
            this.SendPropertyChanging();
			entity.BusinessEvent = null;
		}

		#endregion

		#endregion
		
		#endregion

		/// <summary>
		/// Reads the field directly, without lazy loading. Other entities use it to fill their
		/// foreign keys.
		/// </summary>
		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}

		/// <summary>
		/// Fills only the empty slots, and calls each factory only when its slot is empty. If a
		/// lazy loader came through the constructor, it is kept and the lazyLoader factory is never
		/// called.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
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
		/// After this runs, getters stop lazy loading and setters stop forcing change detection.
		/// Change events are still raised.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

        #region INotifyPropertyChanging Members

        [field:NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// One shared argument object with an empty name, so PropertyChanging listeners cannot tell
        /// which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Raised by every setter, and by the collection callbacks before they change a child.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A new argument object is made for each call and carries the property name.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

		/// <summary>
		/// Called at the end of nearly every setter. It does nothing without an injected detector.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
            this._ForceDetectChanges?.ForceDetectChanges();
		}

		protected void ForceDetectChanges()
		{
			((IEntityServices)this).ForceDetectChanges();
		}

		/// <summary>
		/// Sets the key to zero on the field, with no events and no change detection. From then on,
		/// RealId returns 0 to any entity that links to this one.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;

		}
		/// <summary>
		/// Returns RecordID, so Id and RealId give the same number.
		/// </summary>
		public override int Id
		{
			get
			{
				return this.RecordID;
			}
		}

        /// <summary>
        /// Exposes the tracking dictionary under the plain IDictionary interface, so edits through
        /// it reach the same _properties instance.
        /// </summary>
        public IDictionary<string, PropertyObject> Properties
        {
            get { return PropertiesTrackingDictionary; }
        }

        public BusinessEventOfType BusinessEventType
        {
            get
            {
                // Casts Type to the enum only when the enum defines that value. Any other stored
                // value gives Unknown rather than an unnamed enum value.
                return Enum.IsDefined(typeof(BusinessEventOfType), Type) ? (BusinessEventOfType)Type : BusinessEventOfType.Unknown;
            }
        }

        public bool IsReversal
        {
            get { return ReversalBusinessEventId.HasValue; }
        }

		public IEntityTrackingDictionary<string, PropertyObject> PropertiesTrackingDictionary
		{
			get { return _properties; }
		}
        
		public IEnumerable<IDataPropertyBase> EventDataProperties
		{
			// The getter goes through EventProperty, so it can trigger a lazy load.
			get { return this.EventProperty.Cast<IDataPropertyBase>(); }
		}
		
		/// <summary>
		/// Another name for Description. It reads and writes the same field, with the same events
		/// and column limit.
		/// </summary>
		[MapPropertyFrom("Description")]
		public string EventId 
		{
			get { return this.Description; }
			set { this.Description = value; }
		}

        /// <summary>
        /// Clones the property dictionary and each EventProperty row rather than sharing them with
        /// the source. Adding each clone to this event's set links the clone to this event. Rows
        /// already on this event are kept.
        /// </summary>
        protected void Copy(BusinessEvent other)
        {
            this.CopyEntity(other);
            this._properties = other._properties.Clone();
            foreach (EventProperty prop in other.EventProperty)
            {
              this.EventProperty.Add(prop.Clone());
            }
            // Copied so that the copy compares its date against the same first-loaded value as the
            // source.
            this.FirstLoadedDateOccurred = other.FirstLoadedDateOccurred;
            UseSuppliedUid = other.UseSuppliedUid;
        }
        
        /// <summary>
        /// Runs this() first so the collections exist before Copy adds cloned rows to them.
        /// </summary>
        public BusinessEvent(BusinessEvent other) : this()
		{
			Copy(other);
			
		}

        /// <summary>
        /// Called after the event is loaded. 
        /// </summary>
        /// <remarks>CAUTION This method may be called multiple times on a single instance</remarks>
        public virtual void OnLoaded()
        {
            // Each call overwrites the remembered date with the current DateOccurred, so only the
            // latest call counts as the first load.
            this.FirstLoadedDateOccurred = this.DateOccurred;
            // Properties are rebuilt from the stored rows. Repeat calls overwrite entries with the
            // same name, and entries with no matching row stay in the dictionary.
            CreatePropertiesFromDb();
        }

        public void Copy<T>(ISAPIBusinessEventTemplate other)
           where T : IBusinessObject 
        {
            CopyInterface<T>(other);
        }

        #region IFinanciallyChangeableEvent Members

        /// <summary>
        /// Another name for IsEditable, with the same events and column.
        /// </summary>
        public bool IsFinanciallyEditable
        {
            get { return IsEditable; }
            set { IsEditable = value; }
        }

        public bool IsFinanciallyDeletable
        {
            get { return IsDeletable; }
            set { IsDeletable = value; }
        }

        /// <summary>
        /// Set in OnLoaded and Copy. Comparing it with DateOccurred shows whether the date has
        /// moved since loading.
        /// </summary>
        public DateTime FirstLoadedDateOccurred { get; private set; }

        #endregion

        #region IBusinessObject Members

        /// <summary>
        /// Base preparation runs first, then the property rows are queued. GetChangeListForInsert
        /// returns what was queued here.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            PreparePropertiesForInsert();
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            PreparePropertiesForUpdate();
        }

        public override void PrepareForDelete()
        {
            base.PrepareForDelete();
            PreparePropertiesForDelete();
        }

        public override IChangeList<IPersistable> GetChangeListForInsert()
        {
            // The base class's own changes are merged with the rows this class queued for insert.
            var subChanges = base.GetChangeListForInsert();
            return _insertChangeList.MergeWith(subChanges);
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var subChanges = base.GetChangeListForUpdate();
            return _updateChangeList.MergeWith(subChanges);
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var subChanges = base.GetChangeListForDelete();
            return _deleteChangeList.MergeWith(subChanges);
        }

        #endregion

        #region BeAttachedObject (External)

        /// <summary>
        /// Gets the list of objects that are attached to (IE Removals/Updates/Additions of objects that
        /// are attached TO this object). Note that the list only should include direct attachees (ie. children).
        /// </summary>
        /// <returns>
        /// The list of objects that are attached to this object
        /// </returns>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var additionalAttachedObjects = new List<IPersistable>();

            return base.GetListForAttach().Concat( additionalAttachedObjects );
        }
        #endregion


        public bool UseSuppliedUid
        {
            get; set;
        }

        #region Properties Helper Methods
        /// <summary>
        /// Tracking is off while the dictionary is filled, so loaded values are not recorded as
        /// edits. Rows that convert to null are skipped, and for duplicate names the last row wins.
        /// </summary>
        private void CreatePropertiesFromDb()
        {
            _properties.DisableTracking();
            foreach (var prop in this.EventProperty)
            {
                var propObj = prop.ToPropertyObject();
                if (propObj != null)
                {
                    _properties[prop.Name] = propObj;
                }
            }
            _properties.EnableTracking();
        }

        /// <summary>
        /// A lazy iterator: each row is added to EventProperty only when enumeration reaches it.
        /// AddRange in the Prepare methods drives that enumeration. Entries that give a null row
        /// are neither added nor yielded.
        /// </summary>
        private IEnumerable<EventProperty> CreateDbProperties()
        {
            foreach (var propObj in _properties)
            {
                EventProperty prop = VALNEVIK.Huxley.BusinessLayer.Entities.EventProperty.CreateEventProperty(propObj.Key, propObj.Value);
                if (prop != null)
                {
                    this.EventProperty.Add(prop);
                    yield return prop;
                }
            }
        }

        private void PreparePropertiesForInsert()
        {
            // Every current dictionary entry becomes a new row queued for insert.
            var props = CreateDbProperties();
            _insertChangeList.InsertList.AddRange(props.Cast<IPersistable>());
        }

        private void PreparePropertiesForUpdate()
        {
            // Existing rows are queued for delete before any new ones are made. If this ran after
            // CreateDbProperties was enumerated, the new rows would be queued for delete as well.
            _updateChangeList.DeleteList.AddRange(this.EventProperty.Cast<IPersistable>());

            // Rows are replaced rather than compared. With three stored rows and two entries,
            // three deletes and two inserts are queued, and the old rows stay in EventProperty.
            var newProps = CreateDbProperties();
            _updateChangeList.InsertList.AddRange(newProps.Cast<IPersistable>());
        }

        private void PreparePropertiesForDelete()
        {
            // Both reads go through the navigation getters, so they may lazy-load the child rows
            // before queuing them.
            AddPersistableEntitiesForDelete(this.EventProperty.Cast<IPersistable>());
            AddPersistableEntitiesForDelete(this.BusinessEventLifeTimeEvent.Cast<IPersistable>());
        }

        /// <summary>
        /// Lets derived events add their own dependent rows to the same delete list that
        /// GetChangeListForDelete returns.
        /// </summary>
        protected void AddPersistableEntitiesForDelete(IEnumerable<IPersistable> entities)
        {
            _deleteChangeList.DeleteList.AddRange(entities);
        }
        #endregion

        /// <summary>
        /// Empty hook called by the DateOccurred setter before a date change. It is not called by
        /// CreateFromDynamic, which writes the field directly.
        /// </summary>
        protected virtual void OnDateOccurredChanging()
        {
        }

        #region Business Event Types

        /// <summary>
        /// This list covers all possible business events in the app that all inherit from BusinessEvent.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> BusinessEvent_TypeIds = new List<int>()
        {
            1, 2, 3, 4, 5, 6, 7, 8, 9, 10,
            11, 12, 13, 14, 15, 16, 17, 18, 19, 20
        };

        #endregion

        /// <summary>
        /// This method performs the conversion of our dynamic BusinessEvent into our static BusinessEvent object
        /// </summary>
        protected static void CreateFromDynamic(BusinessEvent newBusinessEvent, dynamic businessEvent)
        {
            // Every value is written to a field, so no events fire and no checks run. The Type
            // discriminator, date ranges and rate precision are taken as supplied, and RecordID
            // and property rows are not copied. Each member is read through the dynamic binder, so
            // a missing member or an impossible conversion fails at runtime.
            newBusinessEvent._ChangeCtr = businessEvent.ChangeCtr;

            newBusinessEvent._Type = businessEvent.Type;

            newBusinessEvent._DateOccurred = businessEvent.DateOccurred;

            newBusinessEvent._Description = businessEvent.Description;

            newBusinessEvent._Memo = businessEvent.Memo;

            newBusinessEvent._CategoryId = businessEvent.CategoryId;

            newBusinessEvent._SessionId = businessEvent.SessionId;

            newBusinessEvent._ForeignCurrencyId = businessEvent.ForeignCurrencyId;

            newBusinessEvent._ForeignCurrencyCode = businessEvent.ForeignCurrencyCode;

            newBusinessEvent._DateOccurredIs13Period = businessEvent.DateOccurredIs13Period;

            newBusinessEvent._Text01 = businessEvent.Text01;

            newBusinessEvent._Text02 = businessEvent.Text02;

            newBusinessEvent._Text03 = businessEvent.Text03;

            newBusinessEvent._ReversalBusinessEventId = businessEvent.ReversalBusinessEventId;

            newBusinessEvent._ConnectedBusinessEventId = businessEvent.ConnectedBusinessEventId;

            newBusinessEvent._SourceTemplateId = businessEvent.SourceTemplateId;
            newBusinessEvent._IsEditable = businessEvent.IsEditable;
            newBusinessEvent._IsDeletable = businessEvent.IsDeletable;
            newBusinessEvent._IsSystem = businessEvent.IsSystem;

            newBusinessEvent._CurrencyExchangeRate = businessEvent.CurrencyExchangeRate;

            newBusinessEvent._CachedLastPaymentDate = businessEvent.CachedLastPaymentDate;

            // The supplied UID replaces the one OnCreated generated, even when the supplied value
            // is null.
            newBusinessEvent._UID = businessEvent.UID;
            newBusinessEvent._LastModified = businessEvent.LastModified;
            newBusinessEvent._LifecycleUID = businessEvent.LifecycleUID;
            newBusinessEvent._TransactionUID = businessEvent.TransactionUID;

            newBusinessEvent._CustomerPaymentId = businessEvent.CustomerPaymentId;

            // Optional columns are read only when present, which requires the source to be an
            // IDictionary<string, object>. When the key is absent, the field keeps its default.
            if (((IDictionary<string, object>)businessEvent).ContainsKey("OnlinePaymentMethod"))
            {
                newBusinessEvent._OnlinePaymentMethod = businessEvent.OnlinePaymentMethod;
            }

            if (((IDictionary<string, object>)businessEvent).ContainsKey("IsExcludedFromReportablePayments"))
            {
                newBusinessEvent._IsExcludedFromReportablePayments = businessEvent.IsExcludedFromReportablePayments;
            }
        }
	}
}
