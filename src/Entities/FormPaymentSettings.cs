/*
 * Maps a FormPaymentSettings row that holds direct deposit, mail and PayID options plus bank
 * account text. It links the row to an optional BankingDetails parent through both a navigation
 * and a BankingDetailsId foreign key. Scalar setters follow one pattern: ignore equal values,
 * raise PropertyChanging and PropertyChanged, then request change detection through the injected
 * detector. The BankingDetails property keeps both sides in step by moving this entity between the
 * parents' FormPaymentSettings collections and copying the parent's RealId into the key. Services
 * arrive through the constructor or SetServices and are non-serialized, so a deserialized instance
 * needs them supplied again.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Forms;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Context;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Serializable]
    [Table("FormPaymentSettings")]
    public class FormPaymentSettings : BusinessObject, IBusinessEntity, ISAPIFormPaymentSettings
    {
        #region Constructors
        public FormPaymentSettings() : base()
        {
            // Starts with no parent and a null BankingDetailsId.
            _BankingDetails = default(BankingDetails);
        }
        /// <summary>
        /// Used with the lazy-loading services; chaining to this() first means the parent field is
        /// already null when the services are stored.
        /// </summary>
        public FormPaymentSettings(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        
        /// <summary>
        /// This is the route Clone uses: the copy is built empty, then filled by CopyEntity from
        /// source.
        /// </summary>
        protected FormPaymentSettings(FormPaymentSettings source)
            : this()
        {
            this.CopyEntity(source);
        }
        #endregion

        #region BaseProperties
        /// <summary>
        /// The base-class Id is the database key, so Id and RecordID always agree.
        /// </summary>
        public override int Id
        {
            get { return this.RecordID; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a new instance filled by CopyEntity through the protected constructor, typed as
        /// the interface.
        /// </summary>
        public ISAPIFormPaymentSettings Clone()
        {
            return new FormPaymentSettings(this);
        }

        /// <summary>
        /// Has no body; nothing runs when it is called.
        /// </summary>
        public void OnLoaded()
        {
        }
        #endregion

        #region Fields
        private int _RecordID;
        
        private byte[] _ChangeCtr;
        
        private bool _EnableDirectDeposit;
        
        private bool _EnableMail;
        
        private Nullable<int> _BankingDetailsId;
        
        private string _BankNumber;
        
        private string _AccountNumber;
        
        private string _AccountName;
        
        private string _BankName;
        
        private bool _EnablePayId;
        
        private string _PayIdValue;
        
        private int _PayIdTypeEnum;

        /// <summary>
        /// Navigation to the parent; it is kept in step with _BankingDetailsId only when assigned
        /// through the BankingDetails property.
        /// </summary>
        private BankingDetails _BankingDetails;

        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// One shared instance with an empty property name, so Changing handlers cannot tell which
        /// property is about to change; Changed handlers do get the name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        #endregion

        #region PropertiesAsFields
        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set 
            {
                // Reached only for a different value; the order is Changing, write, Changed, then
                // change detection, which does nothing until a detector is set.
                if (_RecordID != value) 
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// EF Core treats this as a row version for optimistic concurrency; the setter compares
        /// arrays by reference, so a new array with equal bytes still counts as a change.
        /// </summary>
        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set 
            {
                if (_ChangeCtr != value) 
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("EnableDirectDeposit")]
        public bool EnableDirectDeposit
        {
            get { return _EnableDirectDeposit; }
            set 
            {
                if (_EnableDirectDeposit != value) 
                {
                    SendPropertyChanging();
                    _EnableDirectDeposit = value;
                    SendPropertyChanged("EnableDirectDeposit");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("EnableMail")]
        public bool EnableMail
        {
            get { return _EnableMail; }
            set 
            {
                if (_EnableMail != value) 
                {
                    SendPropertyChanging();
                    _EnableMail = value;
                    SendPropertyChanged("EnableMail");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Setting this key directly does not touch _BankingDetails, so the navigation and the key
        /// can disagree until the BankingDetails property is assigned.
        /// </summary>
        [MappedAttribute]
        [Column("BankingDetailsId")]
        public Nullable<int> BankingDetailsId
        {
            get { return _BankingDetailsId; }
            set 
            {
                if (_BankingDetailsId != value) 
                {
                    SendPropertyChanging();
                    _BankingDetailsId = value;
                    SendPropertyChanged("BankingDetailsId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The 255-character limit is metadata for validation and the schema; this setter accepts
        /// longer strings.
        /// </summary>
        [MappedAttribute]
        [StringLength(255)]
        [Column("BankNumber")]
        public string BankNumber
        {
            get { return _BankNumber; }
            set 
            {
                if (_BankNumber != value) 
                {
                    SendPropertyChanging();
                    _BankNumber = value;
                    SendPropertyChanged("BankNumber");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("AccountNumber")]
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set 
            {
                if (_AccountNumber != value) 
                {
                    SendPropertyChanging();
                    _AccountNumber = value;
                    SendPropertyChanged("AccountNumber");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("AccountName")]
        public string AccountName
        {
            get { return _AccountName; }
            set 
            {
                if (_AccountName != value) 
                {
                    SendPropertyChanging();
                    _AccountName = value;
                    SendPropertyChanged("AccountName");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("BankName")]
        public string BankName
        {
            get { return _BankName; }
            set 
            {
                if (_BankName != value) 
                {
                    SendPropertyChanging();
                    _BankName = value;
                    SendPropertyChanged("BankName");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("EnablePayId")]
        public bool EnablePayId
        {
            get { return _EnablePayId; }
            set 
            {
                if (_EnablePayId != value) 
                {
                    SendPropertyChanging();
                    _EnablePayId = value;
                    SendPropertyChanged("EnablePayId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("PayIdValue")]
        public string PayIdValue
        {
            get { return _PayIdValue; }
            set 
            {
                if (_PayIdValue != value) 
                {
                    SendPropertyChanging();
                    _PayIdValue = value;
                    SendPropertyChanged("PayIdValue");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Backing store for PayIdType, holding the enum as an int.
        /// </summary>
        [MappedAttribute]
        [Column("PayIdTypeEnum")]
        public int PayIdTypeEnum
        {
            get { return _PayIdTypeEnum; }
            set 
            {
                if (_PayIdTypeEnum != value) 
                {
                    SendPropertyChanging();
                    _PayIdTypeEnum = value;
                    SendPropertyChanged("PayIdTypeEnum");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        [MappedAttribute]
        public BankingDetails BankingDetails
        {
            get
            {
                // On every read, the lazy loader is asked to load the navigation named
                // BankingDetails, then the load invoker receives the current value. Either step is
                // skipped when its service is null, so an entity without services just returns the
                // field.
                _LazyLoader?.Load(this, "BankingDetails");
                _LoadInvoker?.Invoke(_BankingDetails);
                return _BankingDetails;
            }
            set
            {
                BankingDetails previous = _BankingDetails;
                // Reference comparison: assigning the same parent again does nothing and raises no
                // events.
                if (previous != value)
                {
                    SendPropertyChanging();
                    // The field is cleared before Remove, so any code that Remove runs reads null
                    // here instead of the old parent.
                    if (previous != null)
                    {
                        _BankingDetails = null;
                        previous.FormPaymentSettings.Remove(this);
                    }

                    _BankingDetails = value;
                    if (value != null)
                    {
                        // Adds this entity to the new parent's collection so that the reverse side
                        // of the link matches.
                        value.FormPaymentSettings.Add(this);
                        // Copies the parent's RealId into the key field directly, so no
                        // BankingDetailsId events fire; for a parent whose RealId is 12,
                        // BankingDetailsId then reads 12.
                        _BankingDetailsId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the parent also clears the key to null.
                        _BankingDetailsId = default(Nullable<int>);
                    }
                    SendPropertyChanged("BankingDetails");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Typed view of PayIdTypeEnum. The getter casts without checking, so an int with no
        /// matching PayIdType member still comes back as that number. The setter goes through
        /// PayIdTypeEnum, so events name PayIdTypeEnum rather than PayIdType.
        /// </summary>
        public PayIdType PayIdType
        {
            get { return (PayIdType)PayIdTypeEnum; }
            set { PayIdTypeEnum = (int)value; }
        }
        #endregion

        #region EntityServices
        /// <summary>
        /// Returns the key field directly, so it matches both RecordID and Id.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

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
        /// Each factory runs only for a null slot, so services from the constructor or an earlier
        /// call survive.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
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
        /// Afterwards, the BankingDetails getter skips loading and setters skip change detection
        /// until SetServices runs again.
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
        /// Zeroes the key field without events or change detection; Id and RealId then read 0.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
        #endregion
    }
}
