/*
 * Represents one line of an activity slip transaction, mapped to the ActivitySlipTransactionLine
 * table. Each decimal setter checks that the new value fits SQL decimal(19,6) before storing it
 * and turns a failure into a HuxleyDataException. The ActivitySlipTransaction reference keeps the
 * parent's line collection and this line's foreign key in step. Explicit interface members expose
 * the nullable columns as non-nullable values. Services are injected, cleared and used in the same
 * way as on the parent, and construction sets Amount to zero through its setter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.TimeBilling.Services;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// The line implements IActivitySlipTransactionLine explicitly at the end of the class,
    /// alongside its public nullable properties.
    /// </summary>
    [Table("ActivitySlipTransactionLine")]
    [Serializable]
    public class ActivitySlipTransactionLine : BusinessObject, IBusinessEntity, ISAPIActivitySlipTransactionLine
    {
        #region Primitive Properties

        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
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

        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // This is a reference comparison of arrays, so a new array with the same bytes
                // still raises both events.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("ActivitySlipTransactionId")]
        public int? ActivitySlipTransactionId
        {
            get { return _ActivitySlipTransactionId; }
            set
            {
                // Boxed Equals treats two nulls as equal, so repeating a null raises nothing.
                if (!Equals(_ActivitySlipTransactionId, value))
                {
                    SendPropertyChanging();
                    _ActivitySlipTransactionId = value;
                    SendPropertyChanged("ActivitySlipTransactionId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("Amount")]
        public decimal? Amount
        {
            get { return _Amount; }
            set
            {
                // The equality check comes before validation, so re-assigning the current value
                // skips the range check entirely.
                if (!Equals(_Amount, value))
                {
                    if (value != null)
                    {
                        try
                        {
                            // The converted result is discarded; the call serves only to throw.
                            // Precision 19 with scale 6 leaves 13 integer digits, so
                            // 1234567890123.5 passes while 12345678901234 fails, and the stored
                            // value is the original, not a converted one.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            // Any conversion failure is rethrown with the original exception
                            // attached, before any event fires, so the field keeps its previous
                            // value.
                            throw new HuxleyDataException(ExceptionCodes.InvalidDate, ex);
                        }
                    }

                    SendPropertyChanging();
                    _Amount = value;
                    SendPropertyChanged("Amount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("Units")]
        public decimal? Units
        {
            get { return _Units; }
            set
            {
                if (!Equals(_Units, value))
                {
                    if (value != null)
                    {
                        try
                        {
                            // Units uses the same decimal(19,6) check as Amount, and a failure
                            // leaves the field unchanged.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.InvalidDate, ex);
                        }
                    }

                    SendPropertyChanging();
                    _Units = value;
                    SendPropertyChanged("Units");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("CostOfSale")]
        public decimal? CostOfSale
        {
            get { return _CostOfSale; }
            set
            {
                if (!Equals(_CostOfSale, value))
                {
                    if (value != null)
                    {
                        try
                        {
                            // CostOfSale uses the same check, and null bypasses it.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.InvalidDate, ex);
                        }
                    }

                    SendPropertyChanging();
                    _CostOfSale = value;
                    SendPropertyChanged("CostOfSale");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("PaidToEmployeeAmount")]
        public decimal PaidToEmployeeAmount
        {
            get { return _PaidToEmployeeAmount; }
            set
            {
                // The column is not nullable, so every differing value is checked; the field
                // starts at zero.
                if (_PaidToEmployeeAmount != value)
                {
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDate, ex);
                    }

                    SendPropertyChanging();
                    _PaidToEmployeeAmount = value;
                    SendPropertyChanged("PaidToEmployeeAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("ActivitySlipId")]
        public int ActivitySlipId
        {
            get { return _ActivitySlipId; }
            set
            {
                // ActivitySlipId is not nullable, so an unset slip reads as zero.
                if (_ActivitySlipId != value)
                {
                    SendPropertyChanging();
                    _ActivitySlipId = value;
                    SendPropertyChanged("ActivitySlipId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// The getter asks the lazy loader for "ActivitySlip"; the setter writes ActivitySlipId
        /// through its backing field, zero when cleared, without raising ActivitySlipId events.
        /// </summary>
        [MappedAttribute]
        private ActivitySlip ActivitySlip
        {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "ActivitySlip");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_ActivitySlip);

                return _ActivitySlip;
            }
            set
            {
                if (!ReferenceEquals(_ActivitySlip, value))
                {
                    SendPropertyChanging();
                    _ActivitySlip = value;
                    SendPropertyChanged("ActivitySlip");

                    if (value != null)
                    {
                        _ActivitySlipId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ActivitySlipId = default(int);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public ActivitySlipTransaction ActivitySlipTransaction
        {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "ActivitySlipTransaction");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_ActivitySlipTransaction);

                return _ActivitySlipTransaction;
            }
            set
            {
                // The old parent is captured before the field changes, so it can be detached from
                // afterwards.
                ActivitySlipTransaction _oldValue = _ActivitySlipTransaction;
                if (!ReferenceEquals(_oldValue, value))
                {
                    SendPropertyChanging();
                    if (_oldValue != null)
                    {
                        // The field is cleared before Remove. If the parent's set calls its detach
                        // handler, that handler assigns null, finds the field already null, and
                        // returns through the ReferenceEquals guard without recursing.
                        _ActivitySlipTransaction = null;
                        _oldValue.ActivitySlipTransactionLine.Remove(this);
                    }
                    // The field is set before Add, so an attach handler assigning this same parent
                    // is a no-op.
                    _ActivitySlipTransaction = value;
                    if (value != null)
                    {
                        value.ActivitySlipTransactionLine.Add(this);
                        // The foreign key is taken from the parent's record id at assignment time
                        // and is not refreshed later by this code.
                        _ActivitySlipTransactionId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ActivitySlipTransactionId = default(int?);
                    }
                    // The changed event fires only after both collections and the foreign key are
                    // updated.
                    SendPropertyChanged("ActivitySlipTransaction");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region IEntityServices Entities

        /// <summary>
        /// RealId reads the backing field directly, so it never triggers loading or events.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }

        #endregion

        #region Notification Methods



        /// <summary>
        /// An event fired when a property is about to be changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// An event fired when a property has been changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Event raised when the <see cref="PropertyChanging"/> event is to be fired.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // A shared empty-name argument is passed, so the property about to change is not
            // identified.
            if (PropertyChanging != null)
                PropertyChanging(this, emptyChangingEventArgs);

        }

        /// <summary>
        /// Event raised when the <see cref="PropertyChanged"/> event is to be fired.
        /// </summary>
        /// <param name="propertyName">Property that we have changed.</param>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        }

        #endregion



        /// <summary>
        /// Only missing services are filled, which keeps the loaders given to the Entity Framework
        /// constructor.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader.Invoke();

            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker.Invoke();

            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges.Invoke();
        }

        /// <summary>
        /// After clearing, getters stop loading and setters stop forcing change detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
                _ForceDetectChanges.ForceDetectChanges();
        }

        /// <summary>
        /// The id is written through the backing field, so no events fire.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = default(int);
        }

        #region Private Fields

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int? _ActivitySlipTransactionId;
        private decimal? _Amount;
        private decimal? _Units;
        private decimal? _CostOfSale;
        private decimal _PaidToEmployeeAmount;
        private int _ActivitySlipId;
        /// <summary>
        /// The parent reference is serialized while the slip is not, so serializing a line also
        /// carries its parent and the parent's collections.
        /// </summary>
        [NonSerialized]
        private ActivitySlip _ActivitySlip;
        private ActivitySlipTransaction _ActivitySlipTransaction;

        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #endregion

        /// <summary>
        /// The handler is attached first so that the Amount assignment below already reaches the
        /// base class. Amount goes from null to 0, Equals(null, 0m) is false, so both events fire;
        /// change detection is a no-op because no detector is set yet.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);

            decimal defaultValuePaidToEmployeeAmount = default(decimal);
            // Only Amount is set here; PaidToEmployeeAmount is already zero as its field default,
            // while Units and CostOfSale stay null.
            this.Amount = defaultValuePaidToEmployeeAmount;
        }

        /// <summary>
        /// Default constructor.
        /// Notice that all Entity types require a Public or Protected default constructor.
        /// </summary> 
        public ActivitySlipTransactionLine()
        {
            _ActivitySlip = null;
            _ActivitySlipTransaction = null;
            OnCreated();
        }

        /// <summary>
        /// Constructor used by Entity Framework if there are navigation properties present.
        /// </summary>
        /// <param name="lazyLoader">A lazy loader.</param>
        public ActivitySlipTransactionLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // The base constructor runs first, so Amount is already zero before the loaders are
            // stored.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }


        #region Overrides of Entity

        public override int Id => RecordID;

        #endregion

        /// <summary>
        /// Copy constructor that uses a deep copy algorithm.
        /// </summary>
        protected ActivitySlipTransactionLine(ActivitySlipTransactionLine source)
            : this()
        {
            this.Copy(source);
        }

        /// <summary>
        /// Copies the values of this instance onto another, using a deep copy algorithm.
        /// </summary>
        /// <param name="other">The instance to copy onto.</param>
        protected void Copy(ActivitySlipTransactionLine other)
        {
            // CopyEntity receives the source; the line has no tracking list of its own to clone.
            this.CopyEntity(other);
        }

        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance as a <see cref="ISAPIActivitySlipTransactionLine"/>.</returns>
        public ISAPIActivitySlipTransactionLine Clone()
        {
            // The copy constructor is protected, so outside code copies a line only through Clone.
            return new ActivitySlipTransactionLine(this);
        }


        #region Implementation of IActivitySlipTransactionLine

        int IActivitySlipTransactionLine.ActivitySlipTransactionId
        {
            // Value throws InvalidOperationException when the id is null, for example on a line
            // never attached to a parent; the setter goes through the nullable property, so events
            // and detection still apply.
            get { return this.ActivitySlipTransactionId.Value; }
            set { this.ActivitySlipTransactionId = value; }
        }

        int IActivitySlipTransactionLine.ActivitySlipId
        {
            // This returns the plain column, so a line with no slip reads zero rather than
            // throwing.
            get { return ActivitySlipId; }
        }

        decimal IActivitySlipTransactionLine.Amount
        {
            // Amount is zero from construction, so this throws only if Amount is later set to
            // null.
            get { return this.Amount.Value; }
        }

        decimal IActivitySlipTransactionLine.Units
        {
            // Units has no default, so reading it here on a new line throws
            // InvalidOperationException until a value is set.
            get { return this.Units.Value; }
        }

        #endregion
    }
}
