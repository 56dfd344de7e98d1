/*
 * Maps one row of the BankFeedTransaction table to an entity that has one parent BankFeedEvent and
 * three child collections of journal lines and suggestion dismissals. Every mapped scalar setter
 * does the same steps: it returns early when the value is unchanged, checks the value against its
 * SQL column type where needed, raises PropertyChanging, stores the value, raises PropertyChanged
 * with the property name, and then asks the injected change-detection service to run. The lazy
 * loader, load invoker and change-detection service come from the constructor or from
 * IEntityServices.SetServices. While they are null, navigation getters just return their fields
 * and no change detection happens. The child collections are NotifyingHashSet instances whose
 * attach and detach callbacks set or clear the child's back-reference to this transaction.
 */
using System;
using VALNEVIK.Huxley.DataAccessLayer;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using System.Runtime.CompilerServices;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>Entity class which represents the entity 'BankFeedTransaction'.<br/><br/></summary>
	[Serializable]
    [Table("BankFeedTransaction")]
	public class BankFeedTransaction : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIBankFeedTransaction, IEntityUidSupport
	{
		#region Class Member Declarations

        /// <summary>
        /// Backing field for the key. IEntityServices.RealId reads it directly, and ResetEntityId
        /// sets it back to zero without raising any events.
        /// </summary>
        private int _RecordID;
        /// <summary>
        /// Row-version bytes mapped with [Timestamp]. The setter compares array references, not
        /// contents.
        /// </summary>
        private byte[] _ChangeCtr;
        /// <summary>
        /// Foreign key to the parent event. The BankFeedEvent setter also writes this field
        /// directly, and that path raises no change events for the key.
        /// </summary>
        private int _BankFeedEventId;
        private string _TranslatorTransactionId;
        private int? _TransactionCode;
        private DateTime _Date;
        private decimal _Amount;
        private bool _IsCredit;
        private string _OtherParty;
        private string _Reference;
        private string _Analysis;
        private string _Particulars;
        private string _Description;
        private int _Status;
        private string _Note;
        private string _TextField;
        private Guid? _UID;
        private DateTime _LastModified;
        private DateTime? _TransactionCreatedAt;
		/// <summary>
		/// One shared instance is reused by every SendPropertyChanging call, so the changing event
		/// never names the property that is about to change.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// The parent navigation is left out of serialization. A deserialized copy keeps
		/// BankFeedEventId but has a null parent.
		/// </summary>
		[NonSerialized]
		private BankFeedEvent _BankFeedEvent;
		#endregion
        /// <summary>
        /// These are created in the constructor as NotifyingHashSet instances. The collection
        /// setters below can replace them with any ICollection.
        /// </summary>
        private ICollection<BankFeedJournalLine> _BankFeedJournalLine;
        private ICollection<BankFeedRecordSuggestionDismissal> _BankFeedRecordSuggestionDismissal;
        private ICollection<BankFeedCategorySuggestionDismissal> _BankFeedCategorySuggestionDismissal;
        /// <summary>
        /// The services are not serialized and start as null. Until SetServices or the two-argument
        /// constructor supplies them, nothing is loaded lazily and ForceDetectChanges does nothing.
        /// </summary>
        [NonSerialized]
	    protected ILazyLoader _LazyLoader;
	    [NonSerialized]
	    protected ILoadInvoker _LoadInvoker;
	    [NonSerialized]
	    protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Runs at the end of every constructor, so each new instance, clones included, starts with
        /// its own UID and timestamp and its own subscription to its PropertyChanged event.
        /// </summary>
        private void OnCreated()
        {
            // These two fields are written directly, so no change events fire and no detection
            // runs during construction.
            _UID = Guid.NewGuid();
            _LastModified = DateUtility.NowForServices();
            // The subscription is added after the fields are set, so the initial values above
            // never reach OnPropertyChangedEvent.
            PropertyChanged += OnPropertyChangedEvent;
        }


        /// <summary>Initializes a new instance of the <see cref="BankFeedTransaction"/> class.</summary>
		public BankFeedTransaction ()
		{
            _BankFeedEvent = null;
            // Each set is given this entity and a pair of callbacks. Adding an item calls the
            // attach_ method and removing one calls the detach_ method, which keeps the child's
            // BankFeedTransaction in step with the collection.
            _BankFeedJournalLine = new NotifyingHashSet<BankFeedJournalLine>(this, attach_BankFeedJournalLine, detach_BankFeedJournalLine);
            _BankFeedRecordSuggestionDismissal = new NotifyingHashSet<BankFeedRecordSuggestionDismissal>(this, attach_BankFeedRecordSuggestionDismissal, detach_BankFeedRecordSuggestionDismissal);
            _BankFeedCategorySuggestionDismissal = new NotifyingHashSet<BankFeedCategorySuggestionDismissal>(this, attach_BankFeedCategorySuggestionDismissal, detach_BankFeedCategorySuggestionDismissal);
            // This must come last, because OnCreated subscribes to PropertyChanged and later
            // setters depend on that subscription.
            OnCreated();
		}

        /// <summary>Initializes a new instance of the <see cref="BankFeedTransaction" /> class.</summary>
        public BankFeedTransaction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // _ForceDetectChanges is still null here. Property changes made on an instance built
            // this way do not trigger detection until SetServices supplies that service.
            _LazyLoader = lazyLoader;
	        _LoadInvoker = loadInvoker;
		}


        /// <summary>Gets or sets the RecordID field.</summary>
        [Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                // This is the pattern every scalar setter follows. Assigning the current value
                // returns with no events. Otherwise PropertyChanging fires before the store,
                // PropertyChanged fires after it, and change detection runs last, so listeners see
                // the old value, then the new one.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged(nameof(RecordID));
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>Gets or sets the ChangeCtr field.</summary>
        [Mapped]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // For byte arrays, != compares references. Assigning a new array with the same
                // bytes still raises both events and runs detection.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged(nameof(ChangeCtr));
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>Gets or sets the BankFeedEventId field.</summary>
        [Mapped]
        [Column("BankFeedEventId")]
        public int BankFeedEventId
        {
            get { return _BankFeedEventId; }
            set
            {
                if (_BankFeedEventId != value)
                {
                    SendPropertyChanging();
                    _BankFeedEventId = value;
                    SendPropertyChanged(nameof(BankFeedEventId));
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>Gets or sets the TranslatorTransactionId field.</summary>
        [Mapped]
        [StringLength(1020)]
        [Column("TranslatorTransactionId")]
        public string TranslatorTransactionId
        {
            get { return _TranslatorTransactionId; }
            set
            {
	            // String != compares values ordinally. The StringLength limit of 1020 is not
	            // checked in this setter.
	            if (_TranslatorTransactionId != value)
	            {
	                SendPropertyChanging();
	                _TranslatorTransactionId = value;
	                SendPropertyChanged(nameof(TranslatorTransactionId));
	                ((IEntityServices)this).ForceDetectChanges();
	            }
            }
        }

        /// <summary>Gets or sets the TransactionCode field.</summary>
        [Mapped]
        [Column("TransactionCode")]
        public int? TransactionCode
        {
            get { return _TransactionCode; }
            set
            {
                // Lifted comparison on int?. Going from null to 0 counts as a change and raises
                // events.
                if (_TransactionCode != value)
                {
                    SendPropertyChanging();
                    _TransactionCode = value;
                    SendPropertyChanged(nameof(TransactionCode));
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>Gets or sets the Date field.</summary>
        [Mapped]
        [Column("Date", TypeName = "datetime")]
        public DateTime Date
        {
            get { return _Date; }
            set
            {
                // The equality check comes before the range check. Assigning default(DateTime)
                // while the field still holds its default returns quietly, even though that value
                // is outside the SQL range.
                if (_Date == value) return;
                // SqlDateTime covers 1753-01-01 to 9999-12-31, which matches the datetime column.
                // For example, assigning 1600-01-01 throws, and the field and events stay
                // untouched.
                if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
                {
                    throw new HuxleyDataException(ExceptionCodes.BR_SQLDTInvalid, "Invalid Date", value);
                }

                SendPropertyChanging();
                _Date = value;
                SendPropertyChanged(nameof(Date));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>Gets or sets the Amount field.</summary>
        [Mapped]
        [Column("Amount")]
        public decimal Amount
        {
            get { return _Amount; }
            set
            {
	            if (_Amount != value)
	            {
	                try
	                {
	                    // The converted result is thrown away. The call only checks that the value
	                    // fits decimal(19,6), which leaves 13 digits before the point. A value
	                    // such as 12345678901234 has 14 integer digits and fails. The value stored
	                    // is the original one.
	                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
	                }
	                catch (Exception ex)
	                {
	                    // Any failure in the check is wrapped in HuxleyDataException before the
	                    // change events run, so a rejected Amount leaves the field unchanged and
	                    // notifies no one.
	                    throw new HuxleyDataException(ExceptionCodes.BR_SQLDTInvalid, ex);
	                }
	                SendPropertyChanging();
	                _Amount = value;
	                SendPropertyChanged(nameof(Amount));
	                ((IEntityServices)this).ForceDetectChanges();
	            }
            }
        }

        /// <summary>Gets or sets the IsCredit field.</summary>
        [Mapped]
        [Column("IsCredit")]
        public bool IsCredit
        {
            get { return _IsCredit; }
            set
            {
                if (_IsCredit != value)
                {
                    SendPropertyChanging();
                    _IsCredit = value;
                    SendPropertyChanged(nameof(IsCredit));
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>Gets or sets the OtherParty field.</summary>
        [Mapped]
        [StringLength(255)]
        [Column("OtherParty")]
        public string OtherParty
        {
            get { return _OtherParty; }
            set
            {
	            if (_OtherParty != value)
	            {
	                SendPropertyChanging();
	                _OtherParty = value;
	                SendPropertyChanged(nameof(OtherParty));
	                ((IEntityServices)this).ForceDetectChanges();
	            }
            }
        }

        /// <summary>Gets or sets the Reference field.</summary>
        [Mapped]
        [StringLength(255)]
        [Column("Reference")]
        public string Reference
        {
            get { return _Reference; }
            set
            {
	            if (_Reference != value)
	            {
	                SendPropertyChanging();
	                _Reference = value;
	                SendPropertyChanged(nameof(Reference));
	                ((IEntityServices)this).ForceDetectChanges();
	            }
            }
        }

        /// <summary>Gets or sets the Analysis field.</summary>
        [Mapped]
        [StringLength(255)]
        [Column("Analysis")]
        public string Analysis
        {
            get { return _Analysis; }
            set
            {
	            if (_Analysis != value)
	            {
	                SendPropertyChanging();
	                _Analysis = value;
	                SendPropertyChanged(nameof(Analysis));
	                ((IEntityServices)this).ForceDetectChanges();
	            }
            }
        }

        /// <summary>Gets or sets the Particulars field.</summary>
        [Mapped]
        [StringLength(255)]
        [Column("Particulars")]
        public string Particulars
        {
            get { return _Particulars; }
            set
            {
	            if (_Particulars != value)
	            {
	                SendPropertyChanging();
	                _Particulars = value;
	                SendPropertyChanged(nameof(Particulars));
	                ((IEntityServices)this).ForceDetectChanges();
	            }
            }
        }

        /// <summary>Gets or sets the Description field.</summary>
        [Mapped]
        [StringLength(255)]
        [Column("Description")]
        public string Description
        {
            get { return _Description; }
            set
            {
	            if (_Description != value)
	            {
	                SendPropertyChanging();
	                _Description = value;
	                SendPropertyChanged(nameof(Description));
	                ((IEntityServices)this).ForceDetectChanges();
	            }
            }
        }

        /// <summary>Gets or sets the Status field.</summary>
        [Mapped]
        [Column("Status")]
        public int Status
        {
            get { return _Status; }
            set
            {
                if (_Status != value)
                {
                    SendPropertyChanging();
                    _Status = value;
                    SendPropertyChanged(nameof(Status));
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>Gets or sets the Note field.</summary>
        [Mapped]
        [StringLength(255)]
        [Column("Note")]
        public string Note
        {
            get { return _Note; }
            set
            {
	            if (_Note != value)
	            {
	                SendPropertyChanging();
	                _Note = value;
	                SendPropertyChanged(nameof(Note));
	                ((IEntityServices)this).ForceDetectChanges();
	            }
            }
        }

        /// <summary>Gets or sets the TextField field.</summary>
        [Mapped]
        [StringLength(255)]
        [Column("TextField")]
        public string TextField
        {
            get { return _TextField; }
            set
            {
	            if (_TextField != value)
	            {
	                SendPropertyChanging();
	                _TextField = value;
	                SendPropertyChanged(nameof(TextField));
	                ((IEntityServices)this).ForceDetectChanges();
	            }
            }
        }

        /// <summary>Gets or sets the UID field.</summary>
        [Mapped]
        [Column("UID")]
        public Guid? UID
        {
            get { return _UID; }
            set
            {
                if (_UID != value)
                {
                    SendPropertyChanging();
                    _UID = value;
                    SendPropertyChanged(nameof(UID));
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>Gets or sets the LastModified field.</summary>
        [Mapped]
        [Column("LastModified", TypeName = "datetime")]
        public DateTime LastModified
        {
            get { return _LastModified; }
            set
            {
                // Same rule as Date. OnCreated sets this from DateUtility.NowForServices, and
                // changing it later through the setter goes through the SQL datetime range check.
                if (_LastModified == value) return;
                if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
                {
                    throw new HuxleyDataException(ExceptionCodes.BR_SQLDTInvalid, "Invalid Date", value);
                }

                SendPropertyChanging();
                _LastModified = value;
                SendPropertyChanged(nameof(LastModified));
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>Gets or sets the TransactionCreatedAt field.</summary>
        [Mapped]
        [Column("TransactionCreatedAt", TypeName = "datetime")]
        public DateTime? TransactionCreatedAt
        {
            get { return _TransactionCreatedAt; }
            set
            {
                if (_TransactionCreatedAt != value)
                {
                    // A null value skips the range check, so clearing the timestamp is always
                    // accepted. Only a non-null value outside the SqlDateTime range throws.
                    if (value.HasValue && (value.Value < SqlDateTime.MinValue.Value || value.Value > SqlDateTime.MaxValue.Value))
                    {
                        throw new HuxleyDataException(ExceptionCodes.BR_SQLDTInvalid, "Invalid Date", value);
                    }

                    SendPropertyChanging();
                    _TransactionCreatedAt = value;
                    SendPropertyChanged(nameof(TransactionCreatedAt));
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The parent navigation is private but still marked [Mapped]. Outside code can only see
        /// the link through BankFeedEventId.
        /// </summary>
        [Mapped]
		private BankFeedEvent BankFeedEvent
        {
            get
            {
                // The loader runs first so the field is filled before the invoker is handed the
                // (possibly just loaded) value. With both services null, the getter returns
                // whatever the field holds.
                _LazyLoader?.Load(this, nameof(BankFeedEvent));

				_LoadInvoker?.Invoke(_BankFeedEvent);

                return _BankFeedEvent;
            }
            set
            {
                // Reference comparison. Assigning the same event object again is a no-op, but a
                // different instance that stands for the same row counts as a change.
                if (_BankFeedEvent == value) return;
                SendPropertyChanging();
                _BankFeedEvent = value;
                SendPropertyChanged(nameof(BankFeedEvent));
                // The foreign key follows the object. It is copied from the event's RealId, or set
                // to 0 when the link is cleared. The key is written without its own
                // PropertyChanging or PropertyChanged events, which are raised only for
                // BankFeedEvent.
                if (value != null)
                {
                    _BankFeedEventId = ((IEntityServices) value).RealId;
                }
                else
                {
                    _BankFeedEventId = 0;
                }
                ((IEntityServices)this).ForceDetectChanges();
            }
		}


		/// <summary>Gets or sets the bankfeedjournalline records which are related to this entity (as long as there is no filter defined).</summary>
		[Mapped]
		public ICollection<BankFeedJournalLine> BankFeedJournalLine
		{
			get 
			{
				// Same load-then-invoke order as the parent getter. Each read may ask the loader
				// for the collection again, so the loader decides whether repeated reads cost
				// anything.
				_LazyLoader?.Load(this, nameof(BankFeedJournalLine));
				
				_LoadInvoker?.Invoke(_BankFeedJournalLine);

                return _BankFeedJournalLine;
			}
			set
			{
				// Unlike scalar setters, this one stores the new value without comparing it to the
				// old one and without change events. Only a NotifyingHashSet gets this entity
				// injected. Any other collection type is stored as is, and later adds and removes
				// on it call no attach or detach method.
				_BankFeedJournalLine = value;
				(value as NotifyingHashSet<BankFeedJournalLine>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		
		/// <summary>Gets or sets the bankfeedrecordsuggestiondismissal records which are related to this entity (as long as there is no filter defined).</summary>
		[Mapped]
		public ICollection<BankFeedRecordSuggestionDismissal> BankFeedRecordSuggestionDismissal
		{
			get 
			{
				_LazyLoader?.Load(this, nameof(BankFeedRecordSuggestionDismissal));
				
				_LoadInvoker?.Invoke(_BankFeedRecordSuggestionDismissal);

                return _BankFeedRecordSuggestionDismissal;
			}
			set
			{
				_BankFeedRecordSuggestionDismissal = value;
				(value as NotifyingHashSet<BankFeedRecordSuggestionDismissal>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		
		/// <summary>Gets or sets the bankfeedcategorysuggestiondismissal records which are related to this entity (as long as there is no filter defined).</summary>
		[Mapped]
		public ICollection<BankFeedCategorySuggestionDismissal> BankFeedCategorySuggestionDismissal
		{
			get 
			{
				_LazyLoader?.Load(this, nameof(BankFeedCategorySuggestionDismissal));
				
				_LoadInvoker?.Invoke(_BankFeedCategorySuggestionDismissal);

                return _BankFeedCategorySuggestionDismissal;
			}
			set
			{
				_BankFeedCategorySuggestionDismissal = value;
				(value as NotifyingHashSet<BankFeedCategorySuggestionDismissal>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		#region Modifiers


		/// <summary>Occurs when a property of the entity is about to be changed.</summary>
		[field:NonSerialized]
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		/// <summary>Occurs when a property of the entity has changed.</summary>
		[field:NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>Sends the property changing event handler.</summary>
		protected virtual void SendPropertyChanging()
		{
			// No subscribers means nothing is raised. The same empty-named args object is passed
			// on every call.
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>Sends the property changed event handler</summary>
		/// <param name="propertyName">The name of the property just set</param>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((PropertyChanged != null))
			{
				// A new args object is made for each call so that each event carries the name of
				// the property that changed.
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region Custom Property Hashtable Setup

		/// <summary>
		/// Called by the collection when a line is added. PropertyChanging on this entity fires
		/// first, then the child's back-reference is pointed here. That assignment runs through the
		/// child's own setter, which is not shown.
		/// </summary>
		private void attach_BankFeedJournalLine(BankFeedJournalLine entity)
		{
			SendPropertyChanging();
			entity.BankFeedTransaction = this;
		}
	
		/// <summary>
		/// Called when a line is removed. The child's back-reference is set to null rather than the
		/// child being deleted. What that means for the row depends on the child's mapping.
		/// </summary>
		private void detach_BankFeedJournalLine(BankFeedJournalLine entity)
		{
			SendPropertyChanging();
			entity.BankFeedTransaction = null;
		}
		
		/// <summary>
		/// Same attach rule for record suggestion dismissals: PropertyChanging fires, then the
		/// child is linked to this transaction.
		/// </summary>
		private void attach_BankFeedRecordSuggestionDismissal(BankFeedRecordSuggestionDismissal entity)
		{
			SendPropertyChanging();
			entity.BankFeedTransaction = this;
		}
	
		/// <summary>
		/// Removing a record suggestion dismissal clears its link to this transaction.
		/// </summary>
		private void detach_BankFeedRecordSuggestionDismissal(BankFeedRecordSuggestionDismissal entity)
		{
			SendPropertyChanging();
			entity.BankFeedTransaction = null;
		}
		
		/// <summary>
		/// Same attach rule for category suggestion dismissals.
		/// </summary>
		private void attach_BankFeedCategorySuggestionDismissal(BankFeedCategorySuggestionDismissal entity)
		{
			SendPropertyChanging();
			entity.BankFeedTransaction = this;
		}
	
		/// <summary>
		/// Removing a category suggestion dismissal clears its link to this transaction.
		/// </summary>
		private void detach_BankFeedCategorySuggestionDismissal(BankFeedCategorySuggestionDismissal entity)
		{
			SendPropertyChanging();
			entity.BankFeedTransaction = null;
		}
		
    #endregion
    
       /// <summary>
       /// Only empty slots are filled, and a factory is called only when its slot is null. A loader
       /// or invoker given to the constructor is kept, and calling this a second time changes
       /// nothing until ClearServices has run.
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
       /// All three services are dropped together. After this, navigation getters stop loading and
       /// setters stop triggering detection, but events still fire.
       /// </summary>
       void IEntityServices.ClearServices()
       {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
       }

       /// <summary>
       /// This is a no-op when no service is set, which makes it safe to call from every setter
       /// before services are attached.
       /// </summary>
       void IEntityServices.ForceDetectChanges()
       {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
       }

       /// <summary>
       /// Zeroes the key directly, with no PropertyChanging or PropertyChanged events and no change
       /// detection.
       /// </summary>
       void IEntityServices.ResetEntityId()
       {
            _RecordID = default(int);
       }

        /// <summary>
        /// Reads the field and not the RecordID property. The parent-side BankFeedEvent setter uses
        /// the same member on the related event to get its foreign key value.
        /// </summary>
        int IEntityServices.RealId => _RecordID;

        #region IBusinessEntity Members

        /// <summary>
        /// Gets the Id associated with the business entity.
        /// </summary>
        /// <value>
        /// The Id associated with the business entity.
        /// </value>
        public override int Id => RecordID;

        #endregion

        #region ISAPIBankFeedTransaction Members

        /// <summary>
        /// Does a deep copy of the source <see cref="BankFeedTransaction"/>.
        /// </summary>
        /// <param name="source">The source <see cref="BankFeedTransaction"/>.</param>
        protected BankFeedTransaction(BankFeedTransaction source)
            : this()
        {
            // this() runs first, so the copy gets its own empty collections, a new UID, a new
            // LastModified and its own event subscription before CopyEntity copies from the
            // source.
            CopyEntity(source);
        }

        /// <summary>
        /// Clones this <see cref="BankFeedTransaction"/> instance.
        /// </summary>
        /// <returns>New instance of <see cref="BankFeedTransaction"/>.</returns>
        public ISAPIBankFeedTransaction Clone()
        {
            // The copy is built with the protected copy constructor and not the service
            // constructor, so it starts with no lazy loader, invoker or change-detection service
            // until SetServices is called on it.
            return new BankFeedTransaction(this);
        }

        #endregion

        #region IEntityUidSupport Members

        /// <summary>
        /// Gets or sets a value indicating whether to use supplied UID when saving the entity.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the UID should be created for the entity; otherwise, <see langword="false"/>.
        /// </value>
        public bool UseSuppliedUid { get; set; }

        #endregion

	}
}
