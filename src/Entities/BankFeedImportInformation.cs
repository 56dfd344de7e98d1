/*
 * Holds one row of the BankFeedImportInformation table: the bank feed event a file import belongs
 * to, the file name, the importing user and three SQL datetime values for the transaction span and
 * import time. Its setters follow the same sequence as the other entities: skip unchanged values,
 * validate, raise PropertyChanging, write, raise PropertyChanged, then call the injected change
 * detection. The private BankFeedEvent and User navigations lazy-load on read and copy the related
 * entity's RealId into BankFeedEventId or UserId on write. Services come from the two-argument
 * constructor or SetServices and are removed by ClearServices.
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
    #region BankFeedImportInformation Class

    /// <summary>The record object class for BankFeedImportInformation.</summary>
    [Serializable]
    [Table("BankFeedImportInformation")]
    public class BankFeedImportInformation : IBusinessEntity
    {
        #region Fields

        private Int32 _RecordID = 0;
        private Byte[] _ChangeCtr;
        private Int32 _BankFeedEventId = 0;
        private String _FileName;
        private Int32 _UserId = 0;
        /// <summary>
        /// The dates start at DateTime's default, which is below the SqlDateTime minimum, so a new
        /// entity holds out-of-range dates until each is set.
        /// </summary>
        private DateTime _FirstTransactionDate = new DateTime();
        private DateTime _LastTransactionDate = new DateTime();
        private DateTime _ImportedDate = new DateTime();
        /// <summary>
        /// Both navigation fields are excluded from serialization and are null in a deserialized
        /// copy.
        /// </summary>
        [NonSerialized]
        private BankFeedEvent _BankFeedEvent;
        [NonSerialized]
        private User _User;
        #endregion Fields

        #region Constructors

        /// <summary>Default empty constructor.
        /// Instantiates empty members. Should not really be required but is advisable.
        /// </summary>
        public BankFeedImportInformation() : base()
        {
            // Both navigations start empty, so the first read of each goes through the lazy
            // loader.
            _BankFeedEvent = null;
            _User = null;
        }

        /// <summary>
        /// Chains to the default constructor so both navigations are cleared before the loader
        /// services are stored. Change detection stays unset until SetServices.
        /// </summary>
        public BankFeedImportInformation(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion Constructors

        #region EF Properties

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
        [Column("BankFeedEventId")]
        public Int32 BankFeedEventId
        {
            get { return _BankFeedEventId; }
            set
            {
                if (_BankFeedEventId != value)
                {
                    SendPropertyChanging();
                    _BankFeedEventId = value;
                    SendPropertyChanged("BankFeedEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The 255-character limit is declared only through the attribute for EF Core. The setter
        /// itself takes any string, including null.
        /// </summary>
        [Mapped]
        [StringLength(255)]
        [Column("FileName")]
        public String FileName
        {
            get { return _FileName; }
            set
            {
                if (_FileName != value)
                {
                    SendPropertyChanging();
                    _FileName = value;
                    SendPropertyChanged("FileName");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("UserId")]
        public Int32 UserId
        {
            get { return _UserId; }
            set
            {
                if (_UserId != value)
                {
                    SendPropertyChanging();
                    _UserId = value;
                    SendPropertyChanged("UserId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Not nullable, so every assigned value goes through the range check.
        /// </summary>
        [Mapped]
        [Column("FirstTransactionDate", TypeName = "datetime")]
        public DateTime FirstTransactionDate
        {
            get { return _FirstTransactionDate; }
            set
            {
                // Assigning the default DateTime to a fresh entity equals the stored value, so
                // this test is false and the range check is skipped. The same value is rejected
                // once the field holds any other date.
                if (_FirstTransactionDate != value)
                {
                    // Rejects a value outside the SQL datetime range before any event fires,
                    // leaving the field unchanged.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ArgumentInvalidValue, "Invalid Date", new object[] { value });
                    }

                    SendPropertyChanging();
                    _FirstTransactionDate = value;
                    SendPropertyChanged("FirstTransactionDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("LastTransactionDate", TypeName = "datetime")]
        public DateTime LastTransactionDate
        {
            get { return _LastTransactionDate; }
            set
            {
                if (_LastTransactionDate != value)
                {
                    // Same SQL datetime range check as FirstTransactionDate. Nothing ties the two
                    // dates to each other's order.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ArgumentInvalidValue, "Invalid Date", new object[] { value });
                    }

                    SendPropertyChanging();
                    _LastTransactionDate = value;
                    SendPropertyChanged("LastTransactionDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("ImportedDate", TypeName = "datetime")]
        public DateTime ImportedDate
        {
            get { return _ImportedDate; }
            set
            {
                if (_ImportedDate != value)
                {
                    // Same SQL datetime range check, applied before events and change detection.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ArgumentInvalidValue, "Invalid Date", new object[] { value });
                    }

                    SendPropertyChanging();
                    _ImportedDate = value;
                    SendPropertyChanged("ImportedDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion EF Properties

        #region Navigation Properties

        /// <summary>
        /// Private navigation to the owning event, mapped for EF Core. Outside code uses
        /// BankFeedEventId.
        /// </summary>
        [Mapped]
        private BankFeedEvent BankFeedEvent
        {
            get
            {
                // Loads the named navigation through EF Core's ILazyLoader when one is present.
                _LazyLoader?.Load(this, "BankFeedEvent");
                _LoadInvoker?.Invoke(_BankFeedEvent);

                return _BankFeedEvent;
            }
            set
            {
                // Assigning the same instance again is a no-op because identity, not value, is
                // compared.
                if (!ReferenceEquals(_BankFeedEvent, value))
                {
                    SendPropertyChanging();
                    _BankFeedEvent = value;
                    SendPropertyChanged("BankFeedEvent");
                    if (value != null)
                    {
                        // BankFeedEvent's RealId returns its RecordID. So assigning an unsaved
                        // event with RecordID 0 sets BankFeedEventId to 0, and a later change to
                        // the event's key is not copied here.
                        _BankFeedEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _BankFeedEventId = 0;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Private navigation to the importing user, handled the same way as BankFeedEvent.
        /// </summary>
        [Mapped]
        private User User
        {
            get
            {
                _LazyLoader?.Load(this, "User");
                _LoadInvoker?.Invoke(_User);

                return _User;
            }
            set
            {
                if (!ReferenceEquals(_User, value))
                {
                    SendPropertyChanging();
                    _User = value;
                    SendPropertyChanged("User");
                    if (value != null)
                    {
                        // Copies the user's RealId at assignment time. Only PropertyChanged for
                        // "User" is raised, not one for UserId.
                        _UserId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _UserId = 0;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion Navigation Properties

        #region IBusinessEntity Members

        /// <summary>
        /// Returns the primary key for IEntityServices callers.
        /// </summary>
        int IEntityServices.RealId => _RecordID;

        #endregion IBusinessEntity Members

        #region PropertyChanging and PropertyChanged

        /// <summary>
        /// Shared across all instances and carries an empty property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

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
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Leaves any service already present untouched and calls only the factories for empty
        /// slots.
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
        /// Drops all three services, which turns off lazy loading and change detection for this
        /// instance.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// A no-op when no service is set, so setters still work on a detached entity.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
                _ForceDetectChanges.ForceDetectChanges();
        }

        /// <summary>
        /// Clears the key without events or change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        #endregion IEntityServices

    }

    #endregion BankFeedImportInformation Class

}
