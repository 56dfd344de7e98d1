/*
 * Maps one journal transaction row to the "JournalTransaction" table through EF Core attributes
 * and exposes it through the business and service journal interfaces. Every mapped scalar setter
 * acts only on a real change: it raises PropertyChanging, stores the value, raises
 * PropertyChanged, then asks the injected change-detection service to run. Navigation getters
 * first ask the lazy loader to load the member and then pass the current value to the load
 * invoker. Navigation setters copy the related entity's RealId into the matching foreign-key
 * field. Lines are seen through two views: the EF collection JournalLine and the
 * JournalLineCollection wrapper JournalLines, from which the local-currency balance is computed.
 * Until services are supplied by the constructor or SetServices, the null-conditional service
 * calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Currency, Group and User are left out of binary serialization, while the BusinessEvent
    /// reference and both line collections are serialized; the balance is rebuilt in OnDeserialized
    /// because its field is not serialized.
    /// </summary>
    [Serializable()]
    [Table("JournalTransaction")]
    public class JournalTransaction : BusinessObject, IBusinessEntity, ISAPIJournalTransaction, INotifyPropertyChanged, INotifyPropertyChanging, IEntityServices
    {
        public bool UseSuppliedUid { get; set; }

        #region Private Fields
        /// <summary>
        /// Primary key value, also returned by Id and by IEntityServices.RealId; ResetEntityId sets
        /// it back to 0.
        /// </summary>
        private int _RecordID;
        /// <summary>
        /// Marked [Timestamp], so EF Core treats it as a row-version concurrency token that the
        /// database fills in.
        /// </summary>
        private byte[] _ChangeCtr;
        private int _JournalType;
        private string _Description;
        private bool _Is13Period;
        private System.Nullable<DateTime> _DateOccurred;
        private System.Nullable<int> _BusinessEventId;
        private System.Nullable<DateTime> _DatePosted;
        private System.Nullable<int> _ForeignCurrencyId;
        private string _ForeignCurrencyCode;
        private int _Status;
        private string _EventIdentifier;
        private int _UserId;
        private Guid _SessionId;
        private DateTime _AuditDateOccurred;
        private int _AuditOperationType;
        private System.Nullable<int> _GroupId;
        /// <summary>
        /// Exposed to the service interface as RowHash.
        /// </summary>
        private byte[] _RowIntegrity;
        /// <summary>
        /// Filled with a new Guid in OnCreated, so every instance starts with a non-null UID until
        /// one is assigned.
        /// </summary>
        private System.Nullable<Guid> _UID;
        private DateTime _LastModified;

        /// <summary>
        /// Unlike the other navigation fields this one is not marked NonSerialized, so the related
        /// event travels with a serialized transaction.
        /// </summary>
        private BusinessEvent _BusinessEvent;

        [field: NonSerialized]
        private Currency _Currency;

        [field: NonSerialized]
        private JournalTransaction _Group;

        [field: NonSerialized]
        private User _User;

        /// <summary>
        /// EF navigation collection; the constructor gives it a NotifyingHashSet that carries the
        /// attach and detach callbacks.
        /// </summary>
        private ICollection<JournalLine> _JournalLine;
        #endregion

        /// <summary>
        /// Runs from the parameterless constructor, which every other constructor chains to, so
        /// each instance gets a UID, a LastModified time and an initial balance. The service fields
        /// are still null at this point, because the injecting constructor assigns them only after
        /// this() returns.
        /// </summary>
        private void OnCreated()
        {
            _UID = Guid.NewGuid();
            _LastModified = DateUtility.NowForServices();
            // Reading JournalLines here creates the JournalLineCollection wrapper, so after
            // construction _journalLines is no longer null.
            InitializeBalanceAmount();
        }

        public JournalTransaction()
        {
            _BusinessEvent = null;
            this._Currency = null;
            this._Group = null;
            this._User = null;
            // The set is given this entity and the two callbacks attach_JournalLine and
            // detach_JournalLine, which set or clear the line's back reference.
            this._JournalLine =
                new NotifyingHashSet<JournalLine>(this, attach_JournalLine, this.detach_JournalLine);
            OnCreated();
        }

        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// EF Core can pass an ILazyLoader through a constructor parameter. Chaining to this()
        /// means OnCreated runs first, with no services yet.
        /// </summary>
        public JournalTransaction(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [Column("RecordID")]
        [Key]
        [Mapped]
        public int RecordID
        {
            get
            {
                return this._RecordID;
            }
            set
            {
                // Setter pattern shared by the scalar properties: nothing happens when the value
                // is unchanged; otherwise PropertyChanging fires before the assignment,
                // PropertyChanged fires after it, and change detection runs last.
                if ((_RecordID != value))
                {
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("ChangeCtr")]
        [Timestamp]
        [Mapped]
        public byte[] ChangeCtr 
        { 
            get
            {
                return this._ChangeCtr;
            }
            set
            {
                // For byte arrays != compares references, so assigning a new array with the same
                // bytes still counts as a change and raises events.
                if ((_ChangeCtr != value))
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("JournalType")]
        [Mapped]
        public int JournalType
        {
            get
            {
                return this._JournalType;
            }
            set
            {
                if ((_JournalType != value))
                {
                    this.SendPropertyChanging();
                    this._JournalType = value;
                    this.SendPropertyChanged("JournalType");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("Description")]
        [StringLength(255)]
        [Mapped]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                // String != compares contents, so assigning an equal string that is a different
                // instance raises no events.
                if ((_Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("Is13Period")]
        [Mapped]
        public bool Is13Period
        {
            get
            {
                return this._Is13Period;
            }
            set
            {
                if ((_Is13Period != value))
                {
                    this.SendPropertyChanging();
                    this._Is13Period = value;
                    this.SendPropertyChanged("Is13Period");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("DateOccurred", TypeName = "datetime")]
        [Mapped]
        public System.Nullable<DateTime> DateOccurred
        {
            get
            {
                return this._DateOccurred;
            }
            set
            {
                if ((_DateOccurred != value))
                {
                    // Null is accepted. Any other value must fall inside the SqlDateTime range,
                    // from the start of 1753 to the end of 9999. For example, default(DateTime),
                    // which is year 1, throws. The check runs only after the change test, so
                    // assigning the value already stored never throws.
                    if (value != null)
                        if (value.Value < SqlDateTime.MinValue.Value || value.Value > SqlDateTime.MaxValue.Value)
                            throw new HuxleyDataException(ExceptionCodes.ED_MsgErrOutOfRange, "Invalid Date", value);
                    this.SendPropertyChanging();
                    this._DateOccurred = value;
                    this.SendPropertyChanged("DateOccurred");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Column("BusinessEventId")]
        [Mapped]
        public System.Nullable<int> BusinessEventId
        {
            get
            {
                return this._BusinessEventId;
            }
            set
            {
                // Setting the id directly leaves _BusinessEvent as it is, so the id and the loaded
                // object can point at different events until the navigation is reloaded or
                // reassigned.
                if ((this._BusinessEventId != value))
                {
                    this.SendPropertyChanging();
                    this._BusinessEventId = value;
                    this.SendPropertyChanged("BusinessEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("DatePosted", TypeName = "datetime")]
        [Mapped]
        public System.Nullable<DateTime> DatePosted
        {
            get
            {
                return this._DatePosted;
            }
            set
            {
                if ((_DatePosted != value))
                {
                    if (value != null)
                        if (value.Value < SqlDateTime.MinValue.Value || value.Value > SqlDateTime.MaxValue.Value)
                            throw new HuxleyDataException(ExceptionCodes.ED_MsgErrOutOfRange, "Invalid Date", value);
                    this.SendPropertyChanging();
                    this._DatePosted = value;
                    this.SendPropertyChanged("DatePosted");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("ForeignCurrencyId")]
        [Mapped]
        public System.Nullable<int> ForeignCurrencyId
        {
            get
            {
                return this._ForeignCurrencyId;
            }
            set
            {
                if ((_ForeignCurrencyId != value))
                {
                    this.SendPropertyChanging();
                    this._ForeignCurrencyId = value;
                    this.SendPropertyChanged("ForeignCurrencyId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("ForeignCurrencyCode")]
        [StringLength(3)]
        [Mapped]
        public string ForeignCurrencyCode
        {
            get
            {
                return this._ForeignCurrencyCode;
            }
            set
            {
                if ((_ForeignCurrencyCode != value))
                {
                    this.SendPropertyChanging();
                    this._ForeignCurrencyCode = value;
                    this.SendPropertyChanged("ForeignCurrencyCode");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("Status")]
        [Mapped]
        public int Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                if ((_Status != value))
                {
                    this.SendPropertyChanging();
                    this._Status = value;
                    this.SendPropertyChanged("Status");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("EventIdentifier")]
        [StringLength(255)]
        [Mapped]
        public string EventIdentifier
        {
            get
            {
                return this._EventIdentifier;
            }
            set
            {
                if ((_EventIdentifier != value))
                {
                    this.SendPropertyChanging();
                    this._EventIdentifier = value;
                    this.SendPropertyChanged("EventIdentifier");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("UserId")]
        [Mapped]
        public int UserId
        {
            get
            {
                return this._UserId;
            }
            set
            {
                if ((_UserId != value))
                {
                    this.SendPropertyChanging();
                    this._UserId = value;
                    this.SendPropertyChanged("UserId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("SessionId")]
        [Mapped]
        public Guid SessionId
        {
            get
            {
                return this._SessionId;
            }
            set
            {
                if ((_SessionId != value))
                {
                    this.SendPropertyChanging();
                    this._SessionId = value;
                    this.SendPropertyChanged("SessionId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("AuditDateOccurred", TypeName = "datetime")]
        [Mapped]
        public DateTime AuditDateOccurred
        {
            get
            {
                return this._AuditDateOccurred;
            }
            set
            {
                if ((_AuditDateOccurred != value))
                {
                    // Non-nullable, so every new value is range-checked; a fresh instance still
                    // holds default(DateTime), because the field itself is never validated.
                    if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
                        throw new HuxleyDataException(ExceptionCodes.ED_MsgErrOutOfRange, "Invalid Date", value);
                    this.SendPropertyChanging();
                    this._AuditDateOccurred = value;
                    this.SendPropertyChanged("AuditDateOccurred");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("AuditOperationType")]
        [Mapped]
        public int AuditOperationType
        {
            get
            {
                return this._AuditOperationType;
            }
            set
            {
                if ((_AuditOperationType != value))
                {
                    this.SendPropertyChanging();
                    this._AuditOperationType = value;
                    this.SendPropertyChanged("AuditOperationType");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("GroupId")]
        [Mapped]
        public System.Nullable<int> GroupId
        {
            get
            {
                return this._GroupId;
            }
            set
            {
                if ((_GroupId != value))
                {
                    this.SendPropertyChanging();
                    this._GroupId = value;
                    this.SendPropertyChanged("GroupId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("RowIntegrity")]
        [Mapped]
        public byte[] RowIntegrity
        {
            get
            {
                return this._RowIntegrity;
            }
            set
            {
                if ((_RowIntegrity != value))
                {
                    this.SendPropertyChanging();
                    this._RowIntegrity = value;
                    this.SendPropertyChanged("RowIntegrity");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("UID")]
        [Mapped]
        public System.Nullable<Guid> UID
        {
            get
            {
                return this._UID;
            }
            set
            {
                if ((_UID != value))
                {
                    this.SendPropertyChanging();
                    this._UID = value;
                    this.SendPropertyChanged("UID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [Column("LastModified", TypeName = "datetime")]
        [Mapped]
        public DateTime LastModified
        {
            get
            {
                return this._LastModified;
            }
            set
            {
                if ((_LastModified != value))
                {
                    // Same SqlDateTime range rule as AuditDateOccurred; OnCreated writes the field
                    // directly and skips this check.
                    if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
                        throw new HuxleyDataException(ExceptionCodes.ED_MsgErrOutOfRange, "Invalid Date", value);
                    this.SendPropertyChanging();
                    this._LastModified = value;
                    this.SendPropertyChanged("LastModified");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public BusinessEvent BusinessEvent { 
            get
            {
                // Lazy loading runs before the load invoker, so the invoker receives the value
                // that is present after loading, which may still be null.
                _LazyLoader?.Load(this, nameof(BusinessEvent));
                _LoadInvoker?.Invoke(_BusinessEvent);

                return this._BusinessEvent;
            }
            set
            {
                if ((this._BusinessEvent != value))
                {
                    // The field is cleared before the old event's collection is updated, so a call
                    // back into this setter during Remove sees null and does nothing.
                    var previousValue = this._BusinessEvent;
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._BusinessEvent = null;
                        // Keeps the inverse side in step: the transaction leaves the old event's
                        // collection and joins the new one.
                        previousValue.JournalTransaction.Remove(this);
                    }

                    this._BusinessEvent = value;
                    if (value != null)
                    {
                        value.JournalTransaction.Add(this);
                        // Writes the backing field directly, so no separate BusinessEventId change
                        // events are raised and only "BusinessEvent" is announced.
                        this._BusinessEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._BusinessEventId = default(System.Nullable<int>);
                    }
                    this.SendPropertyChanged("BusinessEvent");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Private navigation with no inverse collection. Only ForeignCurrencyId follows it;
        /// ForeignCurrencyCode is not touched.
        /// </summary>
        [Mapped]
        private Currency Currency { 
            get
            {
                _LazyLoader?.Load(this, nameof(Currency));
                _LoadInvoker?.Invoke(_Currency);

                return this._Currency;
            }
            set
            {
                if ((this._Currency != value))
                {
                    this.SendPropertyChanging();
                    this._Currency = value;
                    // PropertyChanged fires before ForeignCurrencyId is updated, so a listener
                    // reading the id at that moment sees the old value.
                    this.SendPropertyChanged("Currency");
                    if (value != null)
                    {
                        this._ForeignCurrencyId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._ForeignCurrencyId = default(System.Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Self-reference to another JournalTransaction; GroupId follows it the same way
        /// ForeignCurrencyId follows Currency.
        /// </summary>
        [Mapped]
        private JournalTransaction Group { 
            get
            {
                _LazyLoader?.Load(this, nameof(Group));
                _LoadInvoker?.Invoke(_Group);

                return this._Group;
            }
            set
            {
                if ((this._Group != value))
                {
                    this.SendPropertyChanging();
                    this._Group = value;
                    this.SendPropertyChanged("Group");
                    if (value != null)
                    {
                        this._GroupId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._GroupId = default(System.Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private User User { 
            get
            {
                _LazyLoader?.Load(this, nameof(User));
                _LoadInvoker?.Invoke(_User);

                return this._User;
            }
            set
            {
                if ((this._User != value))
                {
                    this.SendPropertyChanging();
                    this._User = value;
                    this.SendPropertyChanged("User");
                    if (value != null)
                    {
                        this._UserId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // UserId is non-nullable, so clearing the user sets the id to 0 instead of
                        // null.
                        this._UserId = default(int);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public ICollection<JournalLine> JournalLine 
        { 
            // Same load order as the other navigations: the lazy loader first, then the invoker on
            // the collection instance.
            get
            {
                _LazyLoader?.Load(this, nameof(JournalLine));
                _LoadInvoker?.Invoke(_JournalLine);

                return this._JournalLine;
            } 
            set
            {
                // Replaces the collection with no change test and no property events. Only a
                // NotifyingHashSet is handed this entity; any other ICollection is stored as it
                // is.
                _JournalLine = value;

                (value as NotifyingHashSet<JournalLine>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Returns the raw key field without the property getter; other entities' navigation
        /// setters use it to fill their foreign keys.
        /// </summary>
        int IEntityServices.RealId => _RecordID;

        #region Foreign Key Table Attachments

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                // Every call reuses one static args instance whose property name is empty, so
                // listeners cannot tell which property is about to change.
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Callback run when a line joins the collection: the transaction announces a change, then
        /// points the line back at itself.
        /// </summary>
        private void attach_JournalLine(JournalLine entity)
        {
            this.SendPropertyChanging();
            entity.JournalTransaction = this;
        }

        /// <summary>
        /// Counterpart of attach_JournalLine; it clears the line's back reference.
        /// </summary>
        private void detach_JournalLine(JournalLine entity)
        {
            this.SendPropertyChanging();
            entity.JournalTransaction = null;
        }


        #endregion


        #region IEntityServices implementation
        /// <summary>
        /// Fills only the slots that are still null, and calls only the factories it needs, so
        /// services passed to the constructor survive. Call ClearServices first to replace existing
        /// services.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// After this, lazy loading, load invoking and change detection all become no-ops until
        /// SetServices is called again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }

        /// <summary>
        /// Sets the key back to 0 by writing the field directly, so no change events or change
        /// detection run.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = default(int);
        }
        #endregion
        

        public override int Id
        {
            get { return RecordID; }
        }

        /// <summary>
        /// Forwards to the service interface's cast, so both interfaces report the same value.
        /// </summary>
        SourceJournalType IJournalTransaction.JournalType
        {
            get { return ((ISAPIJournalTransaction)this).JournalType; }
        }

        SourceJournalType ISAPIJournalTransaction.JournalType
        {
            // Plain casts in both directions; an int with no matching SourceJournalType member
            // passes through unchecked.
            get { return (SourceJournalType) JournalType; }
            set { JournalType = (int) value; }
        }

        byte[] ISAPIJournalTransaction.RowHash
        {
            // Returns a copy, so callers cannot change the stored bytes through it; a null
            // RowIntegrity makes ToArray throw ArgumentNullException.
            get { return RowIntegrity.ToArray(); }
            set { RowIntegrity = value; }
        }

        /// <summary>
        /// Wrapper over this transaction; it is created on first use of JournalLines and replaced
        /// by OnLoaded.
        /// </summary>
        private JournalLineCollection _journalLines;

        [field: NonSerialized]
        private IAmount _balanceAmount;

        /// <summary>
        /// Creates the wrapper on first read, so reading it, including through
        /// InitializeBalanceAmount, never returns null.
        /// </summary>
        public IList<IJournalLine> JournalLines
        {
            get
            {
                if (_journalLines == null)
                {
                    _journalLines = new JournalLineCollection(this);
                }
                return _journalLines;
            }
        }

        /// <summary>
        /// Recomputed on every read, so the result reflects the lines as they are at that moment.
        /// </summary>
        IAmount IJournalTransaction.Balance
        {
            get
            {
                InitializeBalanceAmount();
                return _balanceAmount;
            }
        }

        /// <summary>
        /// Totals credits and debits separately and sets balance to credits minus debits in local
        /// currency. For example, a credit line of 100 and a debit line of 40 give 60. The lambda
        /// captures a local that is not changed after the method returns, so each Amount is a fixed
        /// snapshot.
        /// </summary>
        private void InitializeBalanceAmount()
        {
            decimal debitValueInLocalCurrency = 0.0M;
            decimal creditValueInLocalCurrency = 0.0M;
            decimal debitValue = 0.0M;
            decimal creditValue = 0.0M;

            foreach (var journalLine in JournalLines)
            {
                if (journalLine.IsCredit)
                {
                    creditValueInLocalCurrency = creditValueInLocalCurrency + journalLine.Amount.ValueInLocalCurrency;
                    creditValue = creditValue + journalLine.Amount.Value;
                }
                else
                {
                    debitValueInLocalCurrency = debitValueInLocalCurrency + journalLine.Amount.ValueInLocalCurrency;
                    debitValue = debitValue + journalLine.Amount.Value;
                }
            }

            decimal balance = creditValueInLocalCurrency - debitValueInLocalCurrency;
            decimal balanceInForeignCurrency = creditValue - debitValue;

            _balanceAmount = new Amount(() => balance);
        }

        /// <summary>
        /// _balanceAmount is not serialized, so it is rebuilt once the object has been
        /// deserialized.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeBalanceAmount();
        }


        /// <summary>
        /// A transaction counts as posted exactly when DatePosted has a value.
        /// </summary>
        public bool IsPostedToAccounts
        {
            get { return DatePosted != null; }
        }

        /// <summary>
        /// Reads the wrapper without creating it, returning 0 when it does not exist yet, so asking
        /// for the count never builds the collection.
        /// </summary>
        public int LineCount
        {
            get
            {
                if (_journalLines == null)
                {
                    return 0;
                }
                return _journalLines.Count;
            }
        }

        int? IJournalTransaction.BusinessEventId
        {
            get { return BusinessEventId; }
        }

        JStatus ISAPIJournalTransaction.EntryStatus
        {
            // Plain int-to-JStatus casts; undefined numbers are not rejected.
            get { return (JStatus) Status; }
            set { Status = (int) value; }
        }

        IBusinessEventBase ISAPIJournalTransaction.BusinessEvent 
        { 
            get
            {
                return this.BusinessEvent;
            }
            set
            {
                // Any IBusinessEventBase that is not a BusinessEvent throws InvalidCastException;
                // null passes and clears the event and its id.
                this.BusinessEvent = (BusinessEvent) value;
            }
        }

        int? ISAPIJournalTransaction.BusinessEventID
        {
            get { return BusinessEventId; }
            set { BusinessEventId = value; }
        }

        int? ISAPIJournalTransaction.GroupId
        {
            get { return GroupId; }
            set { GroupId = value; }
        }

        /// <summary>
        /// this() gives the copy a new UID and time first. CopyEntity then runs, and each source
        /// line is cloned and added through JournalLines rather than shared.
        /// </summary>
        protected JournalTransaction(JournalTransaction source)
            : this()
        {
            CopyEntity(source);

            foreach (var line in source.JournalLines)
            {
                var clonedLine = ((ICloneable<ISAPIJournalLine>)line).Clone();

                JournalLines.Add(clonedLine);
            }
        }

        /// <summary>
        /// Adds the same lines to both views so they stay in step. The sequence is enumerated
        /// twice, so pass a materialized collection.
        /// </summary>
        public void AttachJournalLines(IEnumerable<JournalLine> lines)
        {
            JournalLine.AddRange(lines);

            JournalLines.AddRange(lines);
        }

        public ISAPIJournalTransaction Clone()
        {
            return new JournalTransaction(this);
        }

        /// <summary>
        /// Drops any existing wrapper and builds a new one over the loaded transaction.
        /// </summary>
        public void OnLoaded()
        {
            _journalLines = new JournalLineCollection(this);
        }

        /// <summary>
        /// Marks the transaction as pending reversal, then reverses each line in turn. Every line
        /// must be a JournalLine, or the cast throws.
        /// </summary>
        public void Reverse()
        {
            ((ISAPIJournalTransaction)this).EntryStatus = JStatus.PendingReversal;

            foreach (var line in JournalLines)
            {
                ((JournalLine)line).Reverse();
            }
        }

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);


        /// <summary>
        /// Deletion covers the transaction first, followed by every line reached through
        /// JournalLines.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var items = new List<IPersistable>() { this };

            items.AddRange(JournalLines.Cast<IPersistable>());

            return new ChangeList<IPersistable>(null, items);
        }

        /// <summary>
        /// Adds only lines that are already persisted (IsNew false) to the base attach list; new
        /// lines are left out.
        /// </summary>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var items = new List<IPersistable>();

            items.AddRange(JournalLines.Where(l => !l.IsNew).Cast<IPersistable>());

            return base.GetListForAttach().Concat(items);
        }
    }
}
