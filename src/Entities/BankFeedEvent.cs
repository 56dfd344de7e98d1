/*
 * Holds one row of the BankFeedEvent table as an EF Core entity: a type code, the owning bank feed
 * account id, an optional translator balance id, and an optional balance date and amounts. Each
 * scalar setter ignores an unchanged value and runs any range check first. It then raises
 * PropertyChanging, writes the field, raises PropertyChanged and finally calls ForceDetectChanges
 * so the injected tracker sees the new value. The private BankFeedAccount navigation lazy-loads on
 * read and copies the account's id into BankFeedAccountId on write. Loader and change-detection
 * services come from the two-argument constructor or SetServices, and ClearServices removes them.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.API;
using DateTime = System.DateTime;
using Guid = System.Guid;
using Decimal = System.Decimal;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    #region BankFeedEvent Class

    /// <summary>The record object class for BankFeedEvent.</summary>
    [Serializable]
    [Table("BankFeedEvent")]
    public class BankFeedEvent : IBusinessEntity
    {
        #region Fields

        private Int32 _RecordID = 0;
        /// <summary>
        /// Row-version bytes filled by the database; null on a new entity until it has been saved
        /// and read back.
        /// </summary>
        private Byte[] _ChangeCtr;
        private Int32 _Type = 0;
        private Int32 _BankFeedAccountId = 0;
        /// <summary>
        /// Null means no translator balance is linked, and a new entity starts with null.
        /// </summary>
        private Int64? _TranslatorBalanceId = null;
        private DateTime? _BalanceDate;
        private Decimal? _BalanceAmount;
        private Decimal? _AccruedCreditInterest;
        private Decimal? _AccruedDebitInterest;
        private Decimal? _ClosingBalanceAmount;
        /// <summary>
        /// Left out of binary serialization, so a deserialized copy has a null account until it is
        /// loaded again.
        /// </summary>
        [NonSerialized]
        private BankFeedAccount _BankFeedAccount;
        #endregion Fields

        #region Constructors

        /// <summary>Default empty constructor.
        /// Instantiates empty members. Should not really be required but is advisable.
        /// </summary>
        public BankFeedEvent() : base()
        {
            // The navigation starts empty, so the first read of BankFeedAccount goes through the
            // lazy loader.
            _BankFeedAccount = null;
        }

        /// <summary>
        /// EF Core can bind an ILazyLoader constructor parameter when it materializes rows. This
        /// constructor chains to the default one first, so the navigation is cleared before the
        /// services are stored. The change-detection service is not set here and stays null until
        /// SetServices supplies it.
        /// </summary>
        public BankFeedEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion Constructors

        #region EF Properties

        /// <summary>
        /// Primary key. The setter pattern below is shared by every scalar property: raising events
        /// only on a real change keeps listeners and the tracker quiet on repeated assignments of
        /// the same value.
        /// </summary>
        [Mapped]
        [Key]
        [Column("RecordID")]
        public Int32 RecordID
        {
            get { return _RecordID; }
            set
            {
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Timestamp]
        [Column("ChangeCtr")]
        public Byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // Arrays compare by reference here, so assigning a new array with identical bytes
                // still counts as a change and raises both events.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Type")]
        public Int32 Type
        {
            get { return _Type; }
            set
            {
                if (_Type != value)
                {
                    SendPropertyChanging();
                    _Type = value;
                    SendPropertyChanged("Type");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("BankFeedAccountId")]
        public Int32 BankFeedAccountId
        {
            get { return _BankFeedAccountId; }
            set
            {
                if (_BankFeedAccountId != value)
                {
                    SendPropertyChanging();
                    _BankFeedAccountId = value;
                    SendPropertyChanged("BankFeedAccountId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("TranslatorBalanceId")]
        public Int64? TranslatorBalanceId
        {
            get { return _TranslatorBalanceId; }
            set
            {
                if (_TranslatorBalanceId != value)
                {
                    SendPropertyChanging();
                    _TranslatorBalanceId = value;
                    SendPropertyChanged("TranslatorBalanceId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Stored as SQL datetime, which has a narrower range than DateTime, so the setter checks
        /// bounds before writing.
        /// </summary>
        [Mapped]
        [Column("BalanceDate", TypeName = "datetime")]
        public DateTime? BalanceDate
        {
            get { return _BalanceDate; }
            set
            {
                if (_BalanceDate != value)
                {
                    // Null skips the range check and is stored directly, which clears the date.
                    if (value != null)
                    {
                        // The bounds come from SqlDateTime. For example, default(DateTime) lies
                        // below SqlDateTime.MinValue and is rejected here, while DateTime.Now
                        // passes.
                        if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                        {
                            // The check runs before SendPropertyChanging, so a rejected date
                            // leaves the field unchanged and no event fires.
                            throw new HuxleyDataException(ExceptionCodes.ArgumentInvalidValue, "Invalid Date", new object[] { value });
                        }

                    }
                    SendPropertyChanging();
                    _BalanceDate = value;
                    SendPropertyChanged("BalanceDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("BalanceAmount")]
        public Decimal? BalanceAmount
        {
            get { return _BalanceAmount; }
            set
            {
                if (_BalanceAmount != value)
                {
                    // Null clears the amount without the precision check.
                    if (value != null)
                    {
                        try
                        {
                            // Used only as a check, and the converted result is discarded. The
                            // conversion targets 19 digits with 2 after the point, which leaves 17
                            // before it. A value with more integer digits than that cannot fit, so
                            // the conversion throws and the value is refused.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value),
                                19, 2);
                        }
                        catch (Exception exc)
                        {
                            // Any conversion failure is rethrown as the invalid-argument data
                            // exception with the original as inner exception, and the field keeps
                            // its old value.
                            throw new HuxleyDataException(ExceptionCodes.ArgumentInvalidValue, exc);
                        }
                    }
                    SendPropertyChanging();
                    _BalanceAmount = value;
                    SendPropertyChanged("BalanceAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("AccruedCreditInterest")]
        public Decimal? AccruedCreditInterest
        {
            get { return _AccruedCreditInterest; }
            set
            {
                if (_AccruedCreditInterest != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            // Same precision-19, scale-2 check as BalanceAmount. Only whether it
                            // throws matters.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value),
                                19, 2);
                        }
                        catch (Exception exc)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ArgumentInvalidValue, exc);
                        }
                    }
                    SendPropertyChanging();
                    _AccruedCreditInterest = value;
                    SendPropertyChanged("AccruedCreditInterest");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("AccruedDebitInterest")]
        public Decimal? AccruedDebitInterest
        {
            get { return _AccruedDebitInterest; }
            set
            {
                if (_AccruedDebitInterest != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            // Same precision-19, scale-2 check as the other amounts, applied
                            // before any event fires.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value),
                                19, 2);
                        }
                        catch (Exception exc)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ArgumentInvalidValue, exc);
                        }
                    }
                    SendPropertyChanging();
                    _AccruedDebitInterest = value;
                    SendPropertyChanged("AccruedDebitInterest");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("ClosingBalanceAmount")]
        public Decimal? ClosingBalanceAmount
        {
            get { return _ClosingBalanceAmount; }
            set
            {
                if (_ClosingBalanceAmount != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value),
                                19, 2);
                        }
                        catch (Exception exc)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ArgumentInvalidValue, exc);
                        }
                    }
                    // Events and change detection happen only after validation has passed.
                    SendPropertyChanging();
                    _ClosingBalanceAmount = value;
                    SendPropertyChanged("ClosingBalanceAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion EF Properties

        #region Navigation Properties

        /// <summary>
        /// The navigation is private, so outside code reaches the account only through
        /// BankFeedAccountId. EF Core can still map it.
        /// </summary>
        [Mapped]
        private BankFeedAccount BankFeedAccount
        {
            get
            {
                // EF Core's ILazyLoader loads the named navigation into _BankFeedAccount on first
                // access. Without a loader, the getter returns whatever the field holds.
                _LazyLoader?.Load(this, "BankFeedAccount");
                // Receives the current field value after loading, whether or not anything was
                // loaded.
                _LoadInvoker?.Invoke(_BankFeedAccount);

                return _BankFeedAccount;
            }
            set
            {
                // Reference identity is used, so assigning the same instance again does nothing.
                if (!ReferenceEquals(_BankFeedAccount, value))
                {
                    SendPropertyChanging();
                    _BankFeedAccount = value;
                    SendPropertyChanged("BankFeedAccount");
                    if (value != null)
                    {
                        // Keeps the foreign key in step with the object. It reads the account's
                        // RealId at the moment of assignment and sends no PropertyChanged for
                        // BankFeedAccountId itself.
                        _BankFeedAccountId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the navigation also clears the foreign key to 0.
                        _BankFeedAccountId = 0;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion Navigation Properties

        #region IBusinessEntity Members

        /// <summary>
        /// Exposes the key to code that works through IEntityServices, as the navigation setters in
        /// related entities do.
        /// </summary>
        int IEntityServices.RealId => _RecordID;

        #endregion IBusinessEntity Members

        #region PropertyChanging and PropertyChanged

        /// <summary>
        /// One shared instance with an empty property name, so PropertyChanging listeners cannot
        /// tell which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// The event fields are excluded from serialization, so subscribers are not carried along
        /// with a serialized entity.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Fires the onPropertyChanging event.</summary>
        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>Fires the OnPropertyChanged event.</summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion PropertyChanging and PropertyChanged

        #region IEntityServices
        /// <summary>
        /// The services are not serialized. A deserialized entity has none until SetServices runs,
        /// and until then lazy loading and change detection do nothing.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Fills only the empty slots, so services from the constructor are kept. Each factory is
        /// invoked only when its slot is null.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();

            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();

            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// After this, the navigation getter no longer loads and ForceDetectChanges does nothing,
        /// until SetServices is called again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Called at the end of every setter. With no service set, the setter still updates the
        /// field and raises events.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
                _ForceDetectChanges.ForceDetectChanges();
        }

        /// <summary>
        /// Writes the key field directly, so no events fire and no change detection runs.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        #endregion IEntityServices

    }

    #endregion BankFeedEvent Class

}
