/*
 * Represents one AccountBankDetail table row as a change-tracked entity. Each mapped column has a
 * backing field whose setter raises PropertyChanging, stores the value, raises PropertyChanged and
 * then asks the injected detector to record the change. The two parent references keep their
 * foreign-key fields and the parents' AccountBankDetail collections in step. Lazy loading, load
 * callbacks and change detection come from services that are set through IEntityServices or passed
 * to a constructor, and that can be cleared again. Clone builds a copy through the protected copy
 * constructor, and CreateFromDynamic fills the fields from a flat query row without raising
 * events.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using System.Collections.Generic;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Marked serializable, but the events and the service fields are excluded. A deserialized
    /// instance therefore starts with no subscribers and no services until SetServices runs.
    /// </summary>
    [Serializable]
    [Table("AccountBankDetail")]
    public class AccountBankDetail : DatabaseEntityBase, IBusinessEntity, ICloneable<AccountBankDetail>
    {       
                
        
        
        
        #region Column Properties
        /// <summary>
        /// Several paths write these backing fields directly and so raise no events:
        /// CreateFromDynamic, ResetEntityId and the parent setters. Only the property setters
        /// notify.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _AccountRecordId;
        private string _CompanyTradingName;
        private string _BankCode;
        private string _DirectEntryUserId;
        private bool _CreateBankFile;
        private bool _IncludeSelfBalancingTransaction;
        private int _BankingDetailsId;
        private int _BankAccountType;
        
        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get 
            {
                return _RecordID;
            }
            // Every column setter follows the same order: notify changing, store, notify changed
            // with the property name, then force change detection. Assigning an equal value, such
            // as 5 when RecordID is already 5, does nothing at all.
            set 
            {
                // Has the value actually changed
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
        /// The [Timestamp] attribute makes EF Core treat this as a row-version concurrency token.
        /// The setter compares array references, not contents, so assigning a new array with the
        /// same bytes still raises both events and forces detection.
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
                // Has the value actually changed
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
        /// This is the foreign key to Account. Setting this property does not touch the loaded
        /// _Account object, so the key and the loaded parent can disagree. The Account setter also
        /// writes the backing field directly.
        /// </summary>
        [MappedAttribute]
        [Column("AccountRecordId")]
        public int AccountRecordId
        {
            get 
            {
                return _AccountRecordId;
            }
            set 
            {
                // Has the value actually changed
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
        /// StringLength(255) is only an attribute here: the setter neither trims nor rejects longer
        /// strings. Strings are compared by content, so assigning an equal string raises nothing.
        /// </summary>
        [MappedAttribute]
        [StringLength(255)]
        [Column("CompanyTradingName")]
        public string CompanyTradingName
        {
            get 
            {
                return _CompanyTradingName;
            }
            set 
            {
                // Has the value actually changed
                if (_CompanyTradingName != value)
                {
                    SendPropertyChanging();
                    _CompanyTradingName = value;
                    SendPropertyChanged("CompanyTradingName");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("BankCode")]
        public string BankCode
        {
            get 
            {
                return _BankCode;
            }
            set 
            {
                // Has the value actually changed
                if (_BankCode != value)
                {
                    SendPropertyChanging();
                    _BankCode = value;
                    SendPropertyChanged("BankCode");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("DirectEntryUserId")]
        public string DirectEntryUserId
        {
            get 
            {
                return _DirectEntryUserId;
            }
            set 
            {
                // Has the value actually changed
                if (_DirectEntryUserId != value)
                {
                    SendPropertyChanging();
                    _DirectEntryUserId = value;
                    SendPropertyChanged("DirectEntryUserId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("CreateBankFile")]
        public bool CreateBankFile
        {
            get 
            {
                return _CreateBankFile;
            }
            set 
            {
                // Has the value actually changed
                if (_CreateBankFile != value)
                {
                    SendPropertyChanging();
                    _CreateBankFile = value;
                    SendPropertyChanged("CreateBankFile");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("IncludeSelfBalancingTransaction")]
        public bool IncludeSelfBalancingTransaction
        {
            get 
            {
                return _IncludeSelfBalancingTransaction;
            }
            set 
            {
                // Has the value actually changed
                if (_IncludeSelfBalancingTransaction != value)
                {
                    SendPropertyChanging();
                    _IncludeSelfBalancingTransaction = value;
                    SendPropertyChanged("IncludeSelfBalancingTransaction");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// This is the foreign key to BankingDetails. Like AccountRecordId, changing it leaves the
        /// loaded _BankingDetails object as it is.
        /// </summary>
        [MappedAttribute]
        [Column("BankingDetailsId")]
        public int BankingDetailsId
        {
            get 
            {
                return _BankingDetailsId;
            }
            set 
            {
                // Has the value actually changed
                if (_BankingDetailsId != value)
                {
                    SendPropertyChanging();
                    _BankingDetailsId = value;
                    SendPropertyChanged("BankingDetailsId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Stored as a plain int. The setter accepts any value without a range check.
        /// </summary>
        [MappedAttribute]
        [Column("BankAccountType")]
        public int BankAccountType
        {
            get 
            {
                return _BankAccountType;
            }
            set 
            {
                // Has the value actually changed
                if (_BankAccountType != value)
                {
                    SendPropertyChanging();
                    _BankAccountType = value;
                    SendPropertyChanged("BankAccountType");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion //Column Properties
        #region Parent Properties
        /// <summary>
        /// These fields hold the loaded parents. Both constructors start them at null, and the
        /// getters below return them after giving the services a chance to fill them.
        /// </summary>
        private Account _Account;
        
        private BankingDetails _BankingDetails;
        [MappedAttribute]
        public Account Account
        {
            // Reading first runs the lazy loader for the navigation name. It then passes the
            // current field value, which may still be null, to the load invoker. With no services
            // set it simply returns the field.
            get
            {
                _LazyLoader?.Load(this, "Account");
                _LoadInvoker?.Invoke(_Account);
                return _Account;
            }
            set
            {
                // The setter detaches this row from the old parent's collection, attaches it to
                // the new parent's collection and copies that parent's RealId into
                // _AccountRecordId. For example, assigning an Account whose RealId is 42 leaves
                // AccountRecordId at 42, and assigning null sets it to 0. Because the key field is
                // written directly, only an "Account" change event is raised, not one for
                // AccountRecordId.
                Account current = _Account;
                // Has the value actually changed
                if (current != value)
                {
                    SendPropertyChanging();
                                        // Must uncouple the old result from the current object first - otherwise the foreign key update will not work
                    if (current != null) 
                    {
                        _Account = null; 
                        current.AccountBankDetail.Remove(this);
                    }

                    _Account = value;

                    if (value != null)
                    {
                        value.AccountBankDetail.Add(this);
                        _AccountRecordId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _AccountRecordId = 0;
                    }

                    SendPropertyChanged("Account");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        public BankingDetails BankingDetails
        {
            get
            {
                _LazyLoader?.Load(this, "BankingDetails");
                _LoadInvoker?.Invoke(_BankingDetails);
                return _BankingDetails;
            }
            set
            {
                // Mirrors the Account setter for BankingDetails and _BankingDetailsId. Copy relies
                // on it, so a clone is linked into the cloned parent's collection and picks up
                // that parent's RealId.
                BankingDetails current = _BankingDetails;
                // Has the value actually changed
                if (current != value)
                {
                    SendPropertyChanging();
                                        // Must uncouple the old result from the current object first - otherwise the foreign key update will not work
                    if (current != null) 
                    {
                        _BankingDetails = null; 
                        current.AccountBankDetail.Remove(this);
                    }

                    _BankingDetails = value;

                    if (value != null)
                    {
                        value.AccountBankDetail.Add(this);
                        _BankingDetailsId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _BankingDetailsId = 0;
                    }

                    SendPropertyChanged("BankingDetails");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion //Parent Properties
        
        /// <summary>
        /// Returns the raw key field, so it reads 0 after ResetEntityId or for a row that was never
        /// given a key.
        /// </summary>
        int IEntityServices.RealId      
            => _RecordID;
        
        #region INotifyPropertyChanging Members
        /// <summary>
        /// One shared args instance with an empty property name is reused for every
        /// PropertyChanging event. Handlers therefore cannot tell which property is about to
        /// change.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
        
        [field:NonSerialized]
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
                
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, AccountBankDetail.emptyChangingEventArgs);
            }
        }
        #endregion //INotifyPropertyChanging Members
        #region INotifyPropertyChanged Members
        [field:NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
                
        /// <summary>
        /// Unlike the changing event, this builds new args on each call, carrying the name that the
        /// setter passed in.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion //INotifyPropertyChanged Members
        #region IEntityServices Members
        
        /// <summary>
        /// These services are kept out of serialization and stay null until injected. Every use
        /// site checks for null, so an unattached entity behaves as a plain object.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
                /// <summary>
                /// Only fills services that are still null. Factories for services already set are
                /// not called, so calling this again never replaces services given to the
                /// constructor.
                /// </summary>
                void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null) _LazyLoader = lazyLoader();
            if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null ) _ForceDetectChanges = forceDetectChanges();
        }
        /// <summary>
        /// After this call, navigation getters return only their fields and setters no longer
        /// trigger detection, until SetServices runs again.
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
        /// Zeroes the key field directly, so no events fire and no detection is forced.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
        #endregion //IEntityServices Members

        public AccountBankDetail()
        {
            
            _Account = null; 
            
            _BankingDetails = null; 
             
        }
        
        /// <summary>
        /// Sets the two loading services only. _ForceDetectChanges stays null, so setters do not
        /// trigger detection until SetServices supplies a detector.
        /// </summary>
        public AccountBankDetail(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        
        /// <summary>
        /// Runs the parameterless constructor first, so the copy starts with null parents and no
        /// services before Copy fills it.
        /// </summary>
        protected AccountBankDetail(AccountBankDetail source) : this()
        {
            Copy(source);
        }

        /// <summary>
        /// CopyEntity runs first. Then, if the source has a BankingDetails, reading it may
        /// lazy-load through the source's services, and its clone is assigned through the setter.
        /// That setter links the copy into the clone's collection and sets _BankingDetailsId from
        /// the clone's RealId. Account is not assigned by this method itself.
        /// </summary>
        protected void Copy(AccountBankDetail accountBankDetail)
        {
            // Copy AccountBankDetail Properties
            CopyEntity(accountBankDetail);
                        
            if (accountBankDetail.BankingDetails != null)
            {
                this.BankingDetails = accountBankDetail.BankingDetails.Clone();
            }            
        }

        /// <summary>
        /// The source is only read here, apart from any lazy load that reading its BankingDetails
        /// triggers.
        /// </summary>
        public AccountBankDetail Clone()
        {
            return new AccountBankDetail(this);
        }

        /// <summary>
        /// Builds a record from a flat joined query row whose columns carry the AccountBankDetail
        /// prefix. Fields are set directly, so no change events or detection run and parent objects
        /// stay unloaded. BankAccountType is read from the row like the other columns.
        /// </summary>
        internal static AccountBankDetail CreateFromDynamic(dynamic abdDynamic)
        {
            // The result is built with the parameterless constructor and no services. Reading
            // Account or BankingDetails on it later will not lazy-load until SetServices is
            // called.
            var payeDetail = new AccountBankDetail();
        
            // Each value is converted from dynamic at run time. A null in the row for one of the
            // int or bool fields cannot convert and throws a runtime binder error at that point.
            payeDetail._RecordID = abdDynamic.AccountBankDetailRecordID;
        
            payeDetail._ChangeCtr = abdDynamic.AccountBankDetailChangeCtr;
        
            payeDetail._AccountRecordId = abdDynamic.AccountBankDetailAccountRecordId;
        
            payeDetail._CompanyTradingName = abdDynamic.AccountBankDetailCompanyTradingName;
        
            payeDetail._BankCode = abdDynamic.AccountBankDetailBankCode;
        
            payeDetail._DirectEntryUserId = abdDynamic.AccountBankDetailDirectEntryUserId;
        
            payeDetail._CreateBankFile = abdDynamic.AccountBankDetailCreateBankFile;
        
            payeDetail._IncludeSelfBalancingTransaction = abdDynamic.AccountBankDetailIncludeSelfBalancingTransaction;
        
            payeDetail._BankingDetailsId = abdDynamic.AccountBankDetailBankingDetailsId;
        
            payeDetail._BankAccountType = abdDynamic.AccountBankDetailBankAccountType;


            return payeDetail;
        }
    }
}
