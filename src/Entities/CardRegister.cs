/*
 * Maps one row of the CardRegister table to an entity that holds a card's decimal Activity and
 * Adjustment for one year and month. Each mapped setter raises PropertyChanging, stores the value,
 * raises PropertyChanged and then asks the attached IForceDetectChanges service to detect changes.
 * Services for lazy loading, load invocation and change detection come either from a constructor
 * or from IEntityServices.SetServices, and ClearServices drops them. Business code works through
 * the Register value object, whose values are copied back into the mapped Activity and Adjustment
 * columns when the entity is prepared for insert or update.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using VALNEVIK.Huxley.Utilities.Context;
    using Services.API.Entities;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// The events and the service fields are NonSerialized, so a serialized copy carries only the
    /// data fields and the cached key and register.
    /// </summary>
    [Serializable, Table("CardRegister")]
    public class CardRegister : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPICardRegister, Huxley.API.Entities.ICardRegister
    {
        /// <summary>
        /// Every other constructor chains to the parameterless one, so every instance gets this
        /// PropertyChanged subscription to OnPropertyChangedEvent.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        /// <summary>
        /// A single shared instance serves every PropertyChanging notification, because
        /// SendPropertyChanging never names the property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs =
            new PropertyChangingEventArgs(string.Empty);

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public CardRegister() 
        {
            _Card = null;
            OnCreated();
        }

        /// <summary>
        /// Entity Framework Core can bind an ILazyLoader constructor parameter. Services given here
        /// are kept, because SetServices only fills fields that are still null.
        /// </summary>
        public CardRegister(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        private int _RecordID;
        [Mapped()]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _RecordID;
            }
            set
            {
                // Setters act only when the value differs. Without an attached
                // IForceDetectChanges, as on a freshly constructed entity, the final
                // detect-changes call does nothing.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private byte[] _ChangeCtr;
        [Mapped()]
        [Timestamp()]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _ChangeCtr;
            }
            set
            {
                // This compares array references, so assigning a different array with equal bytes
                // still counts as a change.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private int _CardId;
        [Mapped()]
        [Column("CardId")]
        public int CardId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _CardId;
            }
            set
            {
                if (_CardId != value)
                {
                    SendPropertyChanging();
                    _CardId = value;
                    SendPropertyChanged("CardId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private int _Year;
        [Mapped()]
        [Column("Year")]
        public int Year
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _Year;
            }
            set
            {
                if (_Year != value)
                {
                    SendPropertyChanging();
                    _Year = value;
                    SendPropertyChanged("Year");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private int _Month;
        [Mapped()]
        [Column("Month")]
        public int Month
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _Month;
            }
            set
            {
                if (_Month != value)
                {
                    SendPropertyChanging();
                    _Month = value;
                    SendPropertyChanged("Month");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private decimal _Activity;
        [Mapped()]
        [Column("Activity")]
        public decimal Activity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _Activity;
            }
            set
            {
                if (_Activity != value)
                {
                    try
                    {
                        // Checks that the value fits SQL decimal(19,6), which allows at most 13
                        // integer digits: 12345678901234.5 has 14 digits, so it is wrapped as
                        // ValueConvertToDatabaseFailed before any event fires, and the field keeps
                        // its old value. The converted result is discarded.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception exception)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ValueConvertToDatabaseFailed, exception);
                    }
                    SendPropertyChanging();
                    _Activity = value;
                    SendPropertyChanged("Activity");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private decimal _Adjustment;
        [Mapped()]
        [Column("Adjustment")]
        public decimal Adjustment
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _Adjustment;
            }
            set
            {
                if (_Adjustment != value)
                {
                    try
                    {
                        // Same decimal(19,6) check as Activity, with the same HuxleyDataException
                        // on overflow.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception exception)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ValueConvertToDatabaseFailed, exception);
                    }
                    SendPropertyChanging();
                    _Adjustment = value;
                    SendPropertyChanged("Adjustment");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Card _Card;
        [Mapped()]
        public Card Card
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // On every read, the lazy loader is asked to load the "Card" navigation, and the
                // load invoker is then given the current field. Without services, the getter
                // simply returns the field.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "Card");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_Card);
                }
                return _Card;
            }
            set
            {
                // Keeps both ends of the relation in step. Moving from a card whose RealId is 5 to
                // one whose RealId is 9 removes this entity from card 5's CardRegister collection,
                // adds it to card 9's collection and sets _CardId to 9. That assignment goes
                // straight to the field, so no CardId events are raised. Setting null zeroes
                // CardId.
                Card oldValue = _Card;
                if (!ReferenceEquals(oldValue, value))
                {
                    SendPropertyChanging();
                    if (oldValue != null)
                    {
                        _Card = null;
                        oldValue.CardRegister.Remove(this);
                    }
                    _Card = value;
                    if (value != null)
                    {
                        value.CardRegister.Add(this);
                        _CardId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _CardId = 0;
                    }
                    SendPropertyChanged("Card");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #region POCO references
        //Poco support members
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Exposes the database key RecordID, which the Card setter reads from the related card to
        /// fill CardId.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
                PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The factories are invoked only for services that are still null, so services set
        /// earlier, including constructor-injected ones, stay in place.
        /// </summary>
        void IEntityServices.SetServices(
            Func<ILazyLoader> lazyLoader,
            Func<ILoadInvoker> loadInvoker,
            Func<IForceDetectChanges> forceDetectChanges)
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
        /// Afterward, Card reads just return the field and setters no longer trigger change
        /// detection.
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
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Writes the field directly, so no change events or detect-changes call happen.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
        #endregion

        /// <summary>
        /// GetKey builds _registerKey on first use and Register builds _register on first use.
        /// </summary>
        private VALNEVIK.Huxley.API.Services.Entities.CardRegisterKey _registerKey;
        private IDecimalRegister _register;

        /// <summary>
        /// Values go through the property setters, so events fire. Month stores the enum as an int,
        /// and the register starts at zero instead of being built from Activity and Adjustment.
        /// </summary>
        public CardRegister(int cardId, int year, MonthsOfYear month)
            : this()
        {
            Year = year;
            CardId = cardId;
            Month = (int)month;

            _register = new DecimalRegisterVO(decimal.Zero, decimal.Zero);
        }

        /// <summary>
        /// Members are read by name at runtime (note RecordId), so a missing member or an
        /// unconvertible value throws from the runtime binder. The register stays null, so the
        /// first Register read builds it from these values.
        /// </summary>
        public static CardRegister CreateFromDynamic(dynamic dynObject)
        {
            var obj = new CardRegister();
            obj.RecordID = dynObject.RecordId;
            obj.ChangeCtr = dynObject.ChangeCtr;
            obj.CardId = dynObject.CardId;
            obj.Year = dynObject.Year;
            obj.Month = dynObject.Month;
            obj.Activity = dynObject.Activity;
            obj.Adjustment = dynObject.Adjustment;
            return obj;
        }

        public override int Id
        {
            get { return this.RecordID; }
        }

        /// <summary>
        /// The key is built from CardId, Year and Month on the first call and then cached, so
        /// changing those properties afterwards does not change the returned key.
        /// </summary>
        public Huxley.API.Services.Entities.CardRegisterKey GetKey()
        {
            if (_registerKey != null)
                return _registerKey;

            _registerKey = new Huxley.API.Services.Entities.CardRegisterKey(this.CardId, this.Year, (MonthsOfYear)this.Month);
            return _registerKey;
        }

        int ISAPICardRegister.CardId
        {
            get { return this.CardId; }
            set { this.CardId = value; }
        }

        MonthsOfYear Huxley.API.Entities.ICardRegister.Month
        {
            get { return ((MonthsOfYear)this.Month); }
        }

        /// <summary>
        /// On first read, wraps the current Activity and Adjustment in a DecimalRegisterVO. Later
        /// reads return that same object, which CopyVODataToEntity writes back.
        /// </summary>
        public IDecimalRegister Register
        {
            get
            {
                if (_register != null)
                    return _register;
                _register = new DecimalRegisterVO(this.Activity, this.Adjustment);
                return _register;
            }
        }

        protected CardRegister(CardRegister source)
            : this()
        {
            this.Copy(source);
        }

        /// <summary>
        /// Base CopyEntity runs first. The source's register values are then copied into a new
        /// value object so the two instances share no register, and these values are pushed into
        /// Activity and Adjustment. Reading other.Register builds the source's register if it had
        /// none.
        /// </summary>
        protected void Copy(CardRegister other)
        {
            CopyEntity(other);
            _register = new DecimalRegisterVO(other.Register.Activity.Value, other.Register.Adjustment.Value);
            CopyVODataToEntity();
        }

        /// <summary>
        /// Uses the protected copy constructor, so the clone starts with fresh events, no services
        /// and its own register.
        /// </summary>
        public ISAPICardRegister Clone()
        {
            return new CardRegister(this);
        }

        /// <summary>
        /// After the base preparation, register values are written into the mapped columns so the
        /// insert stores them.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForUpdate();

            CopyVODataToEntity();
        }

        /// <summary>
        /// As with insert, the register values must reach Activity and Adjustment before the update
        /// is saved.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            CopyVODataToEntity();
        }

        /// <summary>
        /// When no register exists, the columns keep their values. Otherwise, the setters apply the
        /// precision check and raise events only for values that differ.
        /// </summary>
        private void CopyVODataToEntity()
        {
            if (_register == null)
                return;

            this.Activity = _register.Activity.Value;
            this.Adjustment = _register.Adjustment.Value;

        }
    }
}
