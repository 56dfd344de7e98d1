/*
 * DraftEntityLine is the Entity Framework Core entity for the "DraftEntityLine" table. Each mapped
 * setter ignores a value equal to the current one. Otherwise it raises PropertyChanging, writes
 * the field, raises PropertyChanged with the property name, and then asks the injected
 * IForceDetectChanges service to run change detection. The private Account, Job and TaxCode
 * navigations load lazily through ILazyLoader and ILoadInvoker, and their setters keep the
 * matching Id field equal to the related entity's RealId. Services come from the constructor or
 * from IEntityServices.SetServices, and ClearServices detaches them again.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Runtime.CompilerServices;
	using Microsoft.CSharp.RuntimeBinder;
	
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities.Lines;
	using VALNEVIK.Huxley.BusinessLayer;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.Utilities.Context;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	

    /// <summary>
    /// Type works as a fixed discriminator: the constructor sets it to 1, and the public setter
    /// rejects any other value. Only code with access to _Type can change it.
    /// </summary>
    [Serializable]
    [Table("DraftEntityLine")]
    public class DraftEntityLine : BusinessObject, IDraftEntityLine, IEntityServices
    {
                
#pragma warning disable 0169, 0414, 0618

        #region Base Constructor

        /// <summary>
        /// Chains to the parameterless constructor first, so the navigation fields and the default
        /// Type are set before CopyEntity runs with the source.
        /// </summary>
        protected DraftEntityLine(DraftEntityLine source)
            : this()
        {
            CopyEntity(source);
        }

        /// <summary>
        /// Forwards to CopyInterface with the same type argument; nothing else is done here.
        /// </summary>
        public void Copy<T>(ISAPIDraftEntityLine other) where T: IDomainObject
        {
            CopyInterface<T>(other);
        }    
        #endregion

        /// <summary>
        /// Same value as IEntityServices.RealId, both read from the RecordID key.
        /// </summary>
        public override int Id { get { return RecordID; } }
        
  
        #region dynamic entity creator

        /// <summary>
        /// Writes the backing fields directly instead of using the setters. As a result, no change
        /// events fire, no ForceDetectChanges call is made, Amount and AmountForeign skip the 19,6
        /// precision check, and Type skips the discriminator check. Each member access on the
        /// dynamic argument is bound at run time, so a missing member or an unconvertible value
        /// throws a RuntimeBinderException partway through, leaving the earlier fields already
        /// assigned. The navigation fields are left untouched.
        /// </summary>
        protected static void CreateFromDynamic(DraftEntityLine newDraftEntityLineBase, dynamic draftEntityLine)
        {           
            newDraftEntityLineBase._ChangeCtr = draftEntityLine.ChangeCtr;
            newDraftEntityLineBase._Type = draftEntityLine.Type;
            newDraftEntityLineBase._AccountId = draftEntityLine.AccountId;
            newDraftEntityLineBase._Amount = draftEntityLine.Amount;
            newDraftEntityLineBase._AmountForeign = draftEntityLine.AmountForeign;
            newDraftEntityLineBase._JobId = draftEntityLine.JobId;
            newDraftEntityLineBase._Description = draftEntityLine.Description;
            newDraftEntityLineBase._LineNumber = draftEntityLine.LineNumber;
            newDraftEntityLineBase._RecordID = draftEntityLine.RecordID;
            newDraftEntityLineBase._TaxCodeId = draftEntityLine.TaxCodeId;
            newDraftEntityLineBase._IsCredit = draftEntityLine.IsCredit;
            newDraftEntityLineBase._IsReimbursed = draftEntityLine.IsReimbursed;
        }

        #endregion

        #region Copy Framework
        /// <summary>
        /// Virtual so a derived entity can extend copying; the base version only delegates to
        /// CopyEntity.
        /// </summary>
        protected virtual void Copy(DraftEntityLine other)
        {
            CopyEntity(other);
        }
        #endregion

        #region Static Metadata

        /// <summary>
        /// A public static list shared by all instances; it includes 1, the Type value the
        /// parameterless constructor assigns.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> DraftEntityLine_TypeIds = new List<int> {1,9,17,19, 20, 21, 22, 85}; 

        #endregion


        #region Constructor
		
        public DraftEntityLine()
        {
            _Account = null;
            _Job = null;
            _TaxCode = null;

            // The Type setter cannot be used here, because it throws on any value that differs
            // from the current one, which starts at 0.
            _Type = 1;
        }
        
		
        /// <summary>
        /// Only the loader and invoker are taken here; _ForceDetectChanges stays null until
        /// SetServices supplies it. Until then, setters raise events but do not force change
        /// detection.
        /// </summary>
        public DraftEntityLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
            
        }
        #endregion

        #region Class Property Declarations

        #region RecordID
        
        /// <summary>
        /// Protected so derived types and ResetEntityId can change the key without raising events.
        /// </summary>
        protected int _RecordID;

        [Key]
        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                // The same order appears in every mapped setter: PropertyChanging fires while the
                // old value is still in place, PropertyChanged fires after the write, and change
                // detection is forced last so it sees the new value.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");

                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        
        #region ChangeCtr
        
        /// <summary>
        /// Marked [Timestamp], so EF Core treats it as a row-version concurrency token.
        /// </summary>
        private byte[] _ChangeCtr;

        [MappedAttribute]
        [Timestamp]
        [System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // For a byte array, != compares references, so a new array with the same bytes
                // still counts as a change and raises events.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");

                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        
        #region AccountId
        
        private int? _AccountId;

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("AccountId")]
        public int? AccountId
        {
            get { return _AccountId; }
            set
            {
                if (_AccountId != value)
                {
                    SendPropertyChanging();
                    _AccountId = value;
                    SendPropertyChanged("AccountId");

                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        
        #region JobId
        
        private int? _JobId;

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("JobId")]
        public int? JobId
        {
            get { return _JobId; }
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
        #endregion
        
        #region TaxCodeId
        
        private int? _TaxCodeId;

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("TaxCodeId")]
        public int? TaxCodeId
        {
            get { return _TaxCodeId; }
            set
            {
                if (_TaxCodeId != value)
                {
                    SendPropertyChanging();
                    _TaxCodeId = value;
                    SendPropertyChanged("TaxCodeId");

                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        
        #region Amount
        
        private decimal? _Amount;

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("Amount")]
        public decimal? Amount
        {
            get { return _Amount; }
            set
            {
                if (_Amount != value)
                {
                    // Null skips the check and is stored as is.
                    if (value.HasValue)
                    {
                        try
                        {
                            // The converted result is discarded; the call only tests whether the
                            // value fits SQL decimal(19,6), which leaves 13 digits before the
                            // point. For example, 1234567890123.5 passes, while 12345678901234
                            // raises an error. That error is wrapped in HuxleyDataException before
                            // any event fires or the field changes.
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DatabaseConversionError, e);
                        }
                    }

                    

                    SendPropertyChanging();
                    _Amount = value;
                    SendPropertyChanged("Amount");

                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        
        #region AmountForeign
        
        private decimal? _AmountForeign;

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("AmountForeign")]
        public decimal? AmountForeign
        {
            get { return _AmountForeign; }
            set
            {
                if (_AmountForeign != value)
                {
                    if (value.HasValue)
                    {
                        try
                        {
                            // Same decimal(19,6) fit test as Amount. On failure, _AmountForeign
                            // keeps its old value and no events are raised.
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DatabaseConversionError, e);
                        }
                    }

                    

                    SendPropertyChanging();
                    _AmountForeign = value;
                    SendPropertyChanged("AmountForeign");

                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        
        #region Description
        
        private string _Description;

        [MappedAttribute]
        [StringLength(1000)]
        [System.ComponentModel.DataAnnotations.Schema.Column("Description")]
        public string Description
        {
            get { return _Description; }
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
        #endregion
        
        #region IsCredit
        
        private bool _IsCredit;

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("IsCredit")]
        public bool IsCredit
        {
            get { return _IsCredit; }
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
        #endregion
        
        #region IsReimbursed
        
        private bool _IsReimbursed;

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("IsReimbursed")]
        public bool IsReimbursed
        {
            get { return _IsReimbursed; }
            set
            {
                if (_IsReimbursed != value)
                {
                    SendPropertyChanging();
                    _IsReimbursed = value;
                    SendPropertyChanged("IsReimbursed");

                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        
        #region LineNumber
        
        private int _LineNumber;

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("LineNumber")]
        public int LineNumber
        {
            get { return _LineNumber; }
            set
            {
                if (_LineNumber != value)
                {
                    SendPropertyChanging();
                    _LineNumber = value;
                    SendPropertyChanged("LineNumber");

                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        
        #region Type
        
        protected int _Type;

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("Type")]
        public int Type
        {
            get { return _Type; }
            set
            {
                if (_Type != value)
                {
                    // Assigning the current value is a silent no-op. Any other value always
                    // throws, so the discriminator cannot be changed through this property.
                    throw new HuxleyDataException(ExceptionCodes.DataLayerConstraintViolation, "Invalid Discriminator Value", value);
                }
            }
        }
        #endregion
        
        #region Account
        
        /// <summary>
        /// Kept out of serialization; only the AccountId key survives a serialized copy.
        /// </summary>
        [System.NonSerialized]
        private Account _Account;

        [MappedAttribute]
        private Account Account
        {
            get
            {
                // Each getter call first asks the lazy loader to fill the field and then passes
                // the field to the load invoker. With both services null, it just returns whatever
                // the field holds.
                _LazyLoader?.Load(this, "Account");
                _LoadInvoker?.Invoke(_Account);
                return _Account;
            }
            set
            {
                // Casting to object forces a reference comparison, so only assigning a different
                // instance, or null, counts as a change.
                if ((object)_Account != (object)value)
                {
                    SendPropertyChanging();
                    _Account = value;
                    SendPropertyChanged("Account");

                    

                    if (value != null)
                    {
                        // Writes _AccountId directly, so only "Account" change events are raised,
                        // not "AccountId" ones. The key then follows the related entity's RealId.
                        _AccountId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the navigation also clears the foreign key, keeping the two
                        // consistent.
                        _AccountId = null;
                    }
                    
                    ((IEntityServices)this).ForceDetectChanges();
                    }
                }
            }
        #endregion

        #region Job
        
        [System.NonSerialized]
        private Job _Job;

        [MappedAttribute]
        private Job Job
        {
            get
            {
                // Same load sequence as Account: lazy loader first, then the load invoker, then
                // the cached field.
                _LazyLoader?.Load(this, "Job");
                _LoadInvoker?.Invoke(_Job);
                return _Job;
            }
            set
            {
                if ((object)_Job != (object)value)
                {
                    SendPropertyChanging();
                    _Job = value;
                    SendPropertyChanged("Job");

                    

                    if (value != null)
                    {
                        // The Job key is taken from RealId through IEntityServices, without
                        // raising a JobId change event.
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
        #endregion

        #region TaxCode
        
        [System.NonSerialized]
        private TaxCode _TaxCode;

        [MappedAttribute]
        private TaxCode TaxCode
        {
            get
            {
                // Same load sequence as Account, applied to the TaxCode navigation.
                _LazyLoader?.Load(this, "TaxCode");
                _LoadInvoker?.Invoke(_TaxCode);
                return _TaxCode;
            }
            set
            {
                if ((object)_TaxCode != (object)value)
                {
                    SendPropertyChanging();
                    _TaxCode = value;
                    SendPropertyChanged("TaxCode");

                    

                    if (value != null)
                    {
                        // Keeps _TaxCodeId matched to the assigned tax code, or null when it is
                        // cleared.
                        _TaxCodeId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _TaxCodeId = null;
                    }
                    
                    ((IEntityServices)this).ForceDetectChanges();
                    }
                }
            }
        #endregion

        #endregion

        #region Class Methods

        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        /// <summary>
        /// One shared instance with an empty property name, so PropertyChanging never says which
        /// property is about to change; PropertyChanged does.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region IEntityServices

        /// <summary>
        /// Used by related entities' navigation setters to fill their foreign keys from this line's
        /// key.
        /// </summary>
        int IEntityServices.RealId { get => _RecordID; }

        protected virtual void SendPropertyChanging()
        {
            // With no subscribers, nothing is raised and the setter carries on.
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                // A new argument object is built for each notification, carrying the property name
                // passed by the setter.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Fills only services that are still null, and invokes each factory only in that case.
        /// Calling it again keeps the first services, including those passed to the constructor;
        /// ClearServices must run first to replace them.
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
        /// After this call, navigation getters return only the cached fields, and setters stop
        /// forcing change detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Does nothing when no change-detection service has been supplied.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        void IEntityServices.ResetEntityId()
        {
            // Sets the key back to 0 directly, without raising change events or forcing detection,
            // unlike assigning through RecordID.
            _RecordID = default(int);
        }

        #endregion

        #endregion

#pragma warning restore 0169, 0414, 0618
    }

}
