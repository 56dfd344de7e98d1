/*
 * Defines a journal line entity that Entity Framework Core maps to the JournalLine table. Each
 * mapped property setter follows the same sequence: skip if the value is unchanged, validate where
 * needed, raise PropertyChanging, store the value, raise PropertyChanged, then ask the injected
 * change-detection service to rescan. The Account, Job and JournalTransaction navigations keep
 * their foreign-key fields in step when assigned. The BankFeedJournalLine collection points each
 * member back at this line as it is added or removed. Lazy-loading and change-detection services
 * arrive through the constructor or SetServices, and every use of them is skipped while they are
 * null.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;

    /// <summary>
    /// There are no comments for Entity JournalLine in the schema.
    /// </summary>
    [Serializable]
    [Table("JournalLine")]
    public class JournalLine : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIJournalLine, ICloneable<ISAPIJournalLine>
    {
        /// <summary>
        /// A single shared instance with an empty property name, so PropertyChanging never reports
        /// which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        private int _RecordID;
        /// <summary>
        /// The row-version value. Its setter compares array references, so a new array with
        /// identical bytes still counts as a change.
        /// </summary>
        private byte[] _ChangeCtr;
        private int? _JournalTransactionRecordId;
        private string _Description;
        private int? _AccountRecordId;
        private decimal _Amount;
        private decimal _AmountForeign;
        private bool _IsCredit;
        private int? _JobId;
        private bool _Cleared;
        private DateTime? _ReconciledDate;
        private decimal? _UnitCount;

        /// <summary>
        /// The Account and Job links are not serialized, but _JournalTransaction, the bank feed
        /// collection and _journalParent are.
        /// </summary>
        [NonSerialized]
        private Account _Account;

        [NonSerialized]
        private Job _Job;

        private JournalTransaction _JournalTransaction;

        private global::System.Collections.Generic.ICollection<BankFeedJournalLine> _BankFeedJournalLine;
        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// A wrapper built on demand by InitializeAmount. It is not serialized, so OnDeserialized
        /// rebuilds it.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _amount;

        /// <summary>
        /// Kept apart from _JournalTransaction. Assigning JournalParent never touches the mapped
        /// parent link or its foreign key.
        /// </summary>
        private JournalTransaction _journalParent;

        /// <summary>
        /// This is a class constructor method.
        /// </summary>
        public JournalLine()
        {
            // Assigning null here is the same as the field default. The relationship fields start
            // empty until a setter or the lazy loader fills them.
            _Account = null; // ensure _relationships are initialised
            _Job = null; // ensure _relationships are initialised
            _JournalTransaction = null; // ensure _relationships are initialised
            // The hash set calls attach_BankFeedJournalLine and detach_BankFeedJournalLine on add
            // and remove, so each member's JournalLine always points back here.
            _BankFeedJournalLine = new NotifyingHashSet<BankFeedJournalLine>(this, attach_BankFeedJournalLine, detach_BankFeedJournalLine);
        }

        /// <summary>
        /// This is a class constructor method.
        /// </summary>
        /// <param name="lazyLoader">
        /// This parameter is typeof <see cref="ILazyLoader"/>.
        /// </param>
        /// <param name="loadInvoker">
        /// This parameter is typeof <see cref="ILoadInvoker"/>.
        /// </param>
        public JournalLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // EF Core can pass a lazy loader in through a constructor parameter. Services set here
            // are kept later, because SetServices only fills fields that are still null.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// There are no comments for RecordID in the schema.
        /// </summary>
        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return _RecordID;
            }

            set
            {
                // The same guard appears in every scalar setter. Assigning the current value
                // raises no events and triggers no change detection.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for ChangeCtr in the schema.
        /// </summary>
        [MappedAttribute]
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
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for JournalTransactionRecordId in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("JournalTransactionRecordId")]
        public int? JournalTransactionRecordId
        {
            get
            {
                return _JournalTransactionRecordId;
            }

            set
            {
                if (_JournalTransactionRecordId != value)
                {
                    SendPropertyChanging();
                    _JournalTransactionRecordId = value;
                    SendPropertyChanged("JournalTransactionRecordId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [MappedAttribute]
        [StringLength(2000)]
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
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for AccountRecordId in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("AccountRecordId")]
        public int? AccountRecordId
        {
            get
            {
                return _AccountRecordId;
            }

            set
            {
                if (_AccountRecordId != value)
                {
                    SendPropertyChanging();
                    _AccountRecordId = value;
                    SendPropertyChanged("AccountRecordId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for Amount in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("Amount")]
        public decimal Amount
        {
            get
            {
                return _Amount;
            }

            set
            {
                if (_Amount != value)
                {
                    try
                    {
                        // Used only as a range check, and the converted result is discarded, so
                        // the stored value is exactly what was passed in. A value with more than
                        // 13 integer digits (precision 19 minus scale 6) makes the conversion
                        // throw. The error is rethrown as HuxleyDataException with
                        // DataValueInvalid, and the field is left unchanged.
                        global::System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(value, 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DataValueInvalid, ex);
                    }

                    SendPropertyChanging();
                    _Amount = value;
                    SendPropertyChanged("Amount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for AmountForeign in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("AmountForeign")]
        public decimal AmountForeign
        {
            get
            {
                return _AmountForeign;
            }

            set
            {
                if (_AmountForeign != value)
                {
                    try
                    {
                        // Same precision-19, scale-6 check as Amount. For example, 12345678901234
                        // (14 integer digits) throws, while 1234567890123.5 passes.
                        global::System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(value, 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DataValueInvalid, ex);
                    }

                    SendPropertyChanging();
                    _AmountForeign = value;
                    SendPropertyChanged("AmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for IsCredit in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("IsCredit")]
        public bool IsCredit
        {
            get
            {
                return _IsCredit;
            }

            set
            {
                if (_IsCredit != value)
                {
                    SendPropertyChanging();
                    _IsCredit = value;
                    SendPropertyChanged("IsCredit");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for JobId in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("JobId")]
        public int? JobId
        {
            get
            {
                return _JobId;
            }

            set
            {
                if (_JobId != value)
                {
                    SendPropertyChanging();
                    _JobId = value;
                    SendPropertyChanged("JobId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for Cleared in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("Cleared")]
        public bool Cleared
        {
            get
            {
                return _Cleared;
            }

            set
            {
                if (_Cleared != value)
                {
                    SendPropertyChanging();
                    _Cleared = value;
                    SendPropertyChanged("Cleared");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for ReconciledDate in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("ReconciledDate", TypeName = "datetime")]
        public DateTime? ReconciledDate
        {
            get
            {
                return _ReconciledDate;
            }

            set
            {
                if (_ReconciledDate != value)
                {
                    // Null clears the date without any check. A non-null value must lie within the
                    // range a SQL Server datetime column can hold, otherwise HuxleyDataException
                    // is thrown before any event fires.
                    if (value != null)
                    {
                        if (value < (DateTime)global::System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)global::System.Data.SqlTypes.SqlDateTime.MaxValue)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DataValueInvalid, "Invalid Date", value);
                        }
                    }

                    SendPropertyChanging();
                    _ReconciledDate = value;
                    SendPropertyChanged("ReconciledDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for UnitCount in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("UnitCount")]
        public decimal? UnitCount
        {
            get
            {
                return _UnitCount;
            }

            set
            {
                if (_UnitCount != value)
                {
                    // Null skips the decimal range check and is stored as-is. Any other value must
                    // fit precision 19, scale 6, like Amount.
                    if (value.HasValue)
                    {
                        try
                        {
                            global::System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DataValueInvalid, ex);
                        }
                    }

                    SendPropertyChanging();
                    _UnitCount = value;
                    SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// This is a child relationship property.
        /// </summary>
        [MappedAttribute]
        Account Account
        {
            get
            {
                // The lazy loader fetches the navigation from the database if it has not been
                // loaded yet. Without services, the getter simply returns whatever the field
                // holds. The load invoker is then handed the loaded object.
                _LazyLoader?.Load(this, "Account");
                _LoadInvoker?.Invoke(_Account);
                return _Account;
            }

            set
            {
                // This property has no access modifier, so it is private. Outside code changes the
                // link through AccountRecordId or AccountId, which update the id only and leave
                // _Account as it is.
                if (!ReferenceEquals(_Account, value))
                {
                    SendPropertyChanging();
                    _Account = value;
                    SendPropertyChanged("Account");

                    if (value != null)
                    {
                        // Writes the backing field directly rather than through AccountRecordId.
                        // Only the Account change notification fires, not one for AccountRecordId.
                        // The id is taken from the related entity's RealId.
                        _AccountRecordId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _AccountRecordId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// This is a child relationship property.
        /// </summary>
        [MappedAttribute]
        Job Job
        {
            get
            {
                _LazyLoader?.Load(this, "Job");
                _LoadInvoker?.Invoke(_Job);
                return _Job;
            }

            set
            {
                // Private, like Account. Setting it keeps _JobId in step using the job's RealId,
                // or null when the job is cleared.
                if (!ReferenceEquals(_Job, value))
                {
                    SendPropertyChanging();
                    _Job = value;
                    SendPropertyChanged("Job");

                    if (value != null)
                    {
                        _JobId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _JobId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// This is a parent relationship property.
        /// </summary>
        [MappedAttribute]
        public JournalTransaction JournalTransaction
        {
            get
            {
                _LazyLoader?.Load(this, "JournalTransaction");
                _LoadInvoker?.Invoke(_JournalTransaction);
                return _JournalTransaction;
            }

            set
            {
                JournalTransaction current;
                // The old value is captured first so it can be unlinked from its parent's line
                // collection before the new parent is attached.
                if (!ReferenceEquals((current = _JournalTransaction), value))
                {
                    SendPropertyChanging();
                    if (current != null)
                    {
                        // The field is cleared before Remove. If the collection's removal callback
                        // assigns this property back to null, the reference check sees no change
                        // and returns instead of recursing.
                        _JournalTransaction = null;
                        current.JournalLine.Remove(this);
                    }

                    // The field is assigned before Add for the same reason. A callback that sets
                    // JournalTransaction = this on the new parent finds the reference already
                    // equal and stops. The foreign key is then copied from the parent's RealId.
                    _JournalTransaction = value;
                    if (value != null)
                    {
                        value.JournalLine.Add(this);
                        _JournalTransactionRecordId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _JournalTransactionRecordId = null;
                    }

                    // Raised only after the old parent, the new parent and the foreign key are all
                    // updated, so listeners see a consistent state.
                    SendPropertyChanged("JournalTransaction");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// This is a child relationship property.
        /// </summary>
        [MappedAttribute]
        public global::System.Collections.Generic.ICollection<BankFeedJournalLine> BankFeedJournalLine
        {
            get
            {
                _LazyLoader?.Load(this, "BankFeedJournalLine");
                _LoadInvoker?.Invoke(_BankFeedJournalLine);
                return _BankFeedJournalLine;
            }

            set
            {
                // Replacing the collection raises no property events. Only a NotifyingHashSet
                // receives the entity services; any other collection type gets no attach or detach
                // callbacks.
                _BankFeedJournalLine = value;
                (value as NotifyingHashSet<BankFeedJournalLine>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Returns the raw key field. For an entity that has not been saved, this is typically 0.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }

        /// <summary>
        /// PropertyChanging Event Handler
        /// </summary>
        [field: NonSerializedAttribute]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// PropertyChanged Event Handler
        /// </summary>
        [field: NonSerializedAttribute]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Send a IEntity Changing Property notification
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // Handlers always receive the shared empty-name arguments, so they cannot tell which
            // property is changing.
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Send a IEntity Changed Property notification
        /// </summary>
        /// <param name="propertyName">
        /// This parameter is typeof <see cref="String"/>.
        /// </param>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void attach_BankFeedJournalLine(BankFeedJournalLine entity)
        {
            SendPropertyChanging();
            // Setting the member's JournalLine links it to this line when it is added to the
            // collection.
            entity.JournalLine = this;
        }

        private void detach_BankFeedJournalLine(BankFeedJournalLine entity)
        {
            SendPropertyChanging();
            // Clears the member's back-reference when it leaves the collection.
            entity.JournalLine = null;
        }

        /// <summary>
        /// Each factory is called only when its field is still null. Services already supplied
        /// through the constructor, or by an earlier call, are kept rather than replaced.
        /// </summary>
        void IEntityServices.SetServices(global::System.Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, global::System.Func<ILoadInvoker> loadInvoker, global::System.Func<IForceDetectChanges> forceDetectChanges)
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

        void IEntityServices.ClearServices()
        {
            // After this, navigation getters stop lazy loading and setters stop forcing change
            // detection, until SetServices runs again.
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // Every setter ends here. With no service attached, the call does nothing, and change
            // tracking then relies on the PropertyChanging and PropertyChanged events alone.
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        void IEntityServices.ResetEntityId()
        {
            // Writes the field directly, so no events fire and no change detection runs. This
            // differs from assigning RecordID = 0.
            _RecordID = 0;
        }

        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        public override int Id
        {
            get
            {
                // Reads through the RecordID property, which returns the same value as RealId.
                return RecordID;
            }
        }

        /// <summary>
        /// This is a class copy constructor method.
        /// </summary>
        protected JournalLine(JournalLine other)
            : this()
        {
            // this() runs first, so the bank feed collection and its callbacks exist before
            // CopyEntity copies the other entity's state.
            CopyEntity(other);
        }

        /// <summary>
        /// Gets or sets the account id.
        /// </summary>
        public int? AccountId
        {
            get
            {
                return AccountRecordId;
            }
            set
            {
                // Goes through the AccountRecordId setter, so the usual equality guard, events and
                // change detection all apply. The Account navigation field is not updated.
                AccountRecordId = value;
            }
        }

        /// <summary>
        /// Gets or sets the journal parent.
        /// </summary>
        public IJournalTransaction JournalParent
        {
            get { return _journalParent; }
            // The cast accepts null but throws InvalidCastException for any IJournalTransaction
            // implementation that is not a JournalTransaction.
            set { _journalParent = (JournalTransaction)value; }
        }

        /// <summary>
        /// Gets the amount.
        /// </summary>
        IMutableAmount IJournalLine.Amount
        {
            get
            {
                // The wrapper is built on first use, so constructing a line never allocates it.
                if (_amount == null)
                {
                    InitializeAmount();
                }

                return _amount;
            }
        }

        private void InitializeAmount()
        {
            // Both delegates go through the Amount property rather than the field. Reads return
            // the current value, and writes get the 19,6 range check and change notifications.
            _amount = new MutableAmount(() => this.Amount, _v => { this.Amount = _v; });
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // Needed because _amount is excluded from serialization and would otherwise stay null.
            // The interface getter also rebuilds it lazily if this step did not run.
            this.InitializeAmount();
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The <see cref="ISAPIJournalLine"/>.</returns>
        public ISAPIJournalLine Clone()
        {
            // Returns a new instance built by the copy constructor, which runs CopyEntity on this
            // line.
            return new JournalLine(this);
        }

        /// <summary>
        /// Reverses the amount, foreign amount and unit count.
        /// </summary>
        public void Reverse()
        {
            // Each assignment goes through its setter, so events and change detection fire per
            // field. A zero amount negates to the same value and raises nothing. For example,
            // Amount 150.25 with AmountForeign 100 becomes -150.25 and -100, and IsCredit is left
            // as it was.
            this.Amount = -this.Amount;
            this.AmountForeign = -this.AmountForeign;
            // A null unit count stays null, and a value such as 3.5 becomes -3.5.
            this.UnitCount = this.UnitCount == null ? null : -this.UnitCount;
        }
    }
}
