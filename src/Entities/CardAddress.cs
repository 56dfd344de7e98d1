using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
#if !EFCORE
#else
#endif
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.ValidationFramework;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// There are no comments for CardAddress in the schema.
    /// </summary>
    [Serializable]
    [Table("CardAddress")]
    public class CardAddress : DatabaseEntityBase, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ICloneable<CardAddress>
    {
        static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty); 

        private int _RecordID = 0;
        private byte[] _ChangeCtr = null;
        private int _CardRecordId = 0;
        private int _AddressIndex = 0;
        private int _AddressRecordId = 0;
        private Address _Address = null;
        private Card _Card = null;
    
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

        #region constructors
        public CardAddress():base()
        {
            _Address = null;
            _Card = null;
        }

        public CardAddress(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {            
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion
              
        /// <summary>
        /// There are no comments for RecordID in the schema.
        /// </summary>
        [Key]
        [Mapped]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return _RecordID;
            }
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

        /// <summary>
        /// There are no comments for ChangeCtr in the schema.
        /// </summary>
        [Timestamp]
        [Mapped]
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
        /// There are no comments for CardRecordId in the schema.
        /// </summary>
        [Mapped]
        [Column("CardRecordId")]
        public int CardRecordId
        {
            get
            {
                return _CardRecordId;
            }
            set
            {
                if (_CardRecordId != value)
                {
				    SendPropertyChanging();
					_CardRecordId = value;
					SendPropertyChanged("CardRecordId");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for AddressIndex in the schema.
        /// </summary>
        [Mapped]
        [Column("AddressIndex")]
        public int AddressIndex
        {
            get
            {
                return _AddressIndex;
            }
            set
            {
                if (_AddressIndex != value)
                {
				    SendPropertyChanging();
					_AddressIndex = value;
					SendPropertyChanged("AddressIndex");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for AddressRecordId in the schema.
        /// </summary>
        [Mapped]
        [Column("AddressRecordId")]
        public int AddressRecordId
        {
            get
            {
                return _AddressRecordId;
            }
            set
            {
                if (_AddressRecordId != value)
                {
				    SendPropertyChanging();
					_AddressRecordId = value;
					SendPropertyChanged("AddressRecordId");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #region Parents
        /// <summary>
        /// Navigation Property
        /// </summary>
        [Mapped]
        public Address Address
        {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "Address");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_Address);

                return _Address;
            }
            set
            {
                if (!ReferenceEquals(_Address, value))
                {
                    SendPropertyChanging();
                    Address oldValue = _Address;
                    if (oldValue != null)
                    {
                        _Address = null;
                        oldValue.CardAddress.Remove(this);
                    }
                    _Address = value;
                    if (value != null)
                    {
                        value.CardAddress.Add(this);
                        _AddressRecordId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _AddressRecordId = 0;
                    }
                    SendPropertyChanged("Address");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Navigation Property
        /// </summary>
        [Mapped]
        public Card Card
        {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "Card");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_Card);

                return _Card;
            }
            set
            {
                if (!ReferenceEquals(_Card, value))
                {
                    SendPropertyChanging();
                    Card oldValue = _Card;
                    if (oldValue != null)
                    {
                        _Card = null;
                        oldValue.CardAddress.Remove(this);
                    }
                    _Card = value;
                    if (value != null)
                    {
                        value.CardAddress.Add(this);
                        _CardRecordId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _CardRecordId = 0;
                    }
                    SendPropertyChanged("Card");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

        #region IEntityServices
        int IEntityServices.RealId { get { return _RecordID; } }
		
        protected virtual void SendPropertyChanging()
        {
            PropertyChangingEventHandler eventHandler = PropertyChanging;
            if (eventHandler != null)
                eventHandler(this, emptyChangingEventArgs);
        }
		
        protected virtual void SendPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler eventHandler = PropertyChanged;
            if (eventHandler != null)
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
        }

        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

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

        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
        #endregion
        
        #region copy constructor
        protected CardAddress(CardAddress source)
            : this()
        {
            CopyEntity(source);
            Address = source.Address?.Clone();
        }
        
        public CardAddress Clone()
        {
            return new CardAddress(this);
        }
        #endregion
        internal static CardAddress CreateFromDynamic(dynamic dynObj, Card card)
        {
            CardAddress entity = new CardAddress
                {
                    _RecordID = dynObj.CardAddressRecordID,
                    _ChangeCtr = dynObj.CardAddressChangeCtr,
                    _CardRecordId = dynObj.CardAddressCardRecordId,
                    _AddressIndex = dynObj.CardAddressAddressIndex,
                    _AddressRecordId = dynObj.CardAddressAddressRecordId,
                    _Address = Address.CreateFromDynamic(dynObj),
                    _Card = card
                };
            return entity;
        }
        
    }
}
