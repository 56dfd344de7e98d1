/*
 * Maps one row of the LiveCardRegistration table, holding a card key, an integer card info hash
 * and a registration id, plus a private navigation to the Card. It implements IBusinessEntity
 * directly rather than deriving from BusinessObject, so no base handler is attached to
 * PropertyChanged at construction. Each mapped setter skips unchanged values, raises
 * PropertyChanging and PropertyChanged, then asks the injected change-detection service to rescan.
 * Services arrive through the second constructor or IEntityServices.SetServices and are dropped by
 * ClearServices, after which the Card getter returns only what its field holds.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    [Table("LiveCardRegistration")]
    public class LiveCardRegistration : IBusinessEntity
    {
        private int _RecordID;

        private byte[] _ChangeCtr;

        private int _CardId;

        private int _CardInfoHash;

        private int _RegistrationId;

        /// <summary>
        /// Excluded from serialization, so a deserialized registration keeps CardId but not the
        /// Card object.
        /// </summary>
        [NonSerialized]
        private Card _Card;

        /// <summary>
        /// One shared args object with an empty name, meaning the whole object is changing, serves
        /// every setter.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public LiveCardRegistration()
        {
            _Card = null;
        }

        /// <summary>
        /// _ForceDetectChanges is left null here, so setters skip change detection until
        /// SetServices supplies it.
        /// </summary>
        public LiveCardRegistration(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
            _Card = null;
        }

        [Mapped]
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
                // Assigning the current value returns early with no events and no change
                // detection; every scalar setter below follows this pattern.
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
        public byte[] ChangeCtr
        {
            get
            {
                return _ChangeCtr;
            }
            set
            {
                // The arrays are compared by reference, so a new array with identical bytes still
                // raises both events.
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
        [Column("CardId")]
        public int CardId
        {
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

        [Mapped]
        [Column("CardInfoHash")]
        public int CardInfoHash
        {
            get
            {
                return _CardInfoHash;
            }
            set
            {
                if (_CardInfoHash != value)
                {
                    SendPropertyChanging();
                    _CardInfoHash = value;
                    SendPropertyChanged("CardInfoHash");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("RegistrationId")]
        public int RegistrationId
        {
            get
            {
                return _RegistrationId;
            }
            set
            {
                if (_RegistrationId != value)
                {
                    SendPropertyChanging();
                    _RegistrationId = value;
                    SendPropertyChanged("RegistrationId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private Card Card
        {
            get
            {
                // Loads the Card navigation through EF Core's lazy loader on each read, then
                // passes the field value to the load invoker.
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
                if (_Card != value)
                {
                    SendPropertyChanging();
                    _Card = value;
                    // The change is announced before CardId is rewritten, and the key is set
                    // through its field, so no separate CardId notification fires. Example: a Card
                    // whose RealId is 7 sets CardId to 7, and null sets it to 0.
                    SendPropertyChanged("Card");
                    if (value != null)
                    {
                        _CardId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _CardId = 0;
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Reports the key field as the entity's real id; it stays 0 until RecordID is set, and
        /// returns to 0 after ResetEntityId.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }

        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Only services that are still null are replaced, so constructor-supplied ones are kept
        /// and their factories are never invoked.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
            {
                _LazyLoader = lazyLoader.Invoke();
            }

            if (_LoadInvoker == null)
            {
                _LoadInvoker = loadInvoker.Invoke();
            }

            if (_ForceDetectChanges == null)
            {
                _ForceDetectChanges = forceDetectChanges.Invoke();
            }
        }

        /// <summary>
        /// Dropping the services turns the Card getter into a plain field read and makes setters
        /// skip change detection.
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
        /// Resets the key without raising events or triggering change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
    }
}
