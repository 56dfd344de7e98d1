namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Runtime.Serialization;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;    
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.Core;    
    using VALNEVIK.Huxley.Services.API.Templates;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    
    /// <summary>
    /// There are no comments for Entities.CashPaymentEventLineTemplateBase in the schema.
    /// </summary>
    [Serializable]
    public partial class CashPaymentEventLineTemplateBase : BusinessEventLineTemplate, ISAPICashPaymentEventLineTemplateBase, ICashPaymentEventLineTemplateBase, ICloneable<ISAPICashPaymentEventLineTemplateBase>, IFinanceTaxCodeLine, IAmountsLine, IOrderedItem
    {
        /// <summary>
        /// Backing field for UnitCount; the setter rejects any value that does not fit a decimal
        /// with precision 19 and scale 6 before storing it.
        /// </summary>
        private decimal? _UnitCount;
        /// <summary>
        /// There are no comments for UnitCount in the schema.
        /// </summary>
        [Mapped]
        [Column("UnitCount")]
        public decimal? UnitCount
        {
            get
            {
                return _UnitCount;
            }
    
            set
            {
                // Setting the same value again raises no change notifications and does not force
                // change detection.
                if (_UnitCount != value)
                {
                    if (value.HasValue)
                    {
                        try
                        {
                            // Only used as a range check; the converted value is discarded. A
                            // value with more than 13 integer digits fails here, while extra
                            // fractional digits are rounded rather than rejected, so 1.1234567
                            // passes and is still stored unrounded.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            // Any conversion failure is rethrown as a precision error, so callers
                            // see one exception code whatever the underlying cause.
                            throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.InvalidDecimalPrecision, ex);
                        }
                    }

                    // Order matters: the Changing hook and SendPropertyChanging run before the
                    // field changes, and SendPropertyChanged and the Changed hook after, so
                    // listeners see the old value first and the new one second.
                    UnitCount_Changing(value);
                    SendPropertyChanging();
                    _UnitCount = value;
                    SendPropertyChanged("UnitCount");
                    UnitCount_Changed();
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for _UnitCount in the schema.
        /// </summary>
        partial void UnitCount_Changing(decimal? value);

        /// <summary>
        /// There are no comments for _UnitCount in the schema.
        /// </summary>
        partial void UnitCount_Changed();

        private System.Nullable<int> _BusinessEventTemplateId;
        /// <summary>
        /// There are no comments for BusinessEventTemplateId in the schema.
        /// </summary>
        [Mapped]
        [Column("BusinessEventTemplateId")]
        public int? BusinessEventTemplateId
        {
            get
            {
                return _BusinessEventTemplateId;
            }
    
            set
            {
                if (_BusinessEventTemplateId != value)
                {
                    BusinessEventTemplateId_Changing(value);
                    SendPropertyChanging();
                    _BusinessEventTemplateId = value;
                    SendPropertyChanged("BusinessEventTemplateId");
                    BusinessEventTemplateId_Changed();
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for _BusinessEventTemplateId in the schema.
        /// </summary>
        partial void BusinessEventTemplateId_Changing(int? value);

        /// <summary>
        /// There are no comments for _BusinessEventTemplateId in the schema.
        /// </summary>
        partial void BusinessEventTemplateId_Changed();

        /// <summary>
        /// Navigation to the owning template; the setter keeps this reference, the template's line
        /// collection and BusinessEventTemplateId in step.
        /// </summary>
        private CashPaymentEventTemplate _BusinessEventTemplate;
        /// <summary>
        /// There are no comments for BusinessEventTemplate in the schema.
        /// </summary>
        [Mapped]
        public CashPaymentEventTemplate BusinessEventTemplate
        {
            get
            {
                if (_LazyLoader != null)
                {
                    // When a lazy loader is present, the related template is loaded on every read
                    // before the field is returned.
                    _LazyLoader.Load(this, "BusinessEventTemplate");
                }
                
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_BusinessEventTemplate);
                }

                return _BusinessEventTemplate;
            }

            set
            {
                if (_BusinessEventTemplate != value)
                {
                    BusinessEventTemplate_Changing(value);
                    SendPropertyChanging();
                    var existing = _BusinessEventTemplate;
                    if (existing != null)
                    {
                        // need to set this first.
                        // Otherwise, if you do something like
                        // x.Parent = y; x.Children.Add(z), you'll get a
                        // StackOverflowException
                        _BusinessEventTemplate = null;
                
                        // Detach from the old template's collection only after the field is
                        // cleared, so the collection's detach callback sees no parent left to
                        // unhook.
                        existing.BusinessEventLineTemplate.Remove(this);
                    }
                    _BusinessEventTemplate = value;
                    if (value != null)
                    {
                        // Adding to the new template's collection makes its attach callback set
                        // this property again; the equality check at the top then stops the
                        // recursion because the field already holds the new value.
                        value.BusinessEventLineTemplate.Add(this);
                        // The foreign key is copied from the template's RealId at assignment time,
                        // so a later change to that id is not reflected here.
                        _BusinessEventTemplateId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the navigation also clears the foreign key, so a line without a
                        // template has a null BusinessEventTemplateId.
                        _BusinessEventTemplateId = default(Int32?);
                    }

                    SendPropertyChanged("BusinessEventTemplate");
                    BusinessEventTemplate_Changed();
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for _BusinessEventTemplate in the schema.
        /// </summary>
        partial void BusinessEventTemplate_Changing(CashPaymentEventTemplate value);

        /// <summary>
        /// There are no comments for _BusinessEventTemplate in the schema.
        /// </summary>
        partial void BusinessEventTemplate_Changed();

        public IBusinessEventTemplate ParentTemplate { get; set; }

        /// <summary>
        /// Business event types whose lines are held by this class: cash, credit-card and cheque
        /// payments all share it.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> CashPaymentEventLineTemplateBase_TypeIds = new List<int>() { 
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.CashPaymentEvent, 
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.CreditCardPaymentEvent, 
            (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.ChequePaymentEvent 
        };
        
        private void OnCreated()
        {
            // Amount starts at zero so the MutableAmount getter, which reads Amount.Value, does
            // not throw on a new line.
            Amount = 0m;
            OnCreatedPartial();
        }

        partial void OnCreatedPartial();
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CashPaymentEventLineTemplateBase" /> class.
        /// </summary>
        /// <summary>
        /// You must supply a LazyLoader if you want lazy loading to work.
        /// </summary>
        public CashPaymentEventLineTemplateBase()
            : base()
        {
            _BusinessEventTemplate = null;
            // Defaults the line type to cash payment; credit-card and cheque lines must set their
            // own type after this constructor runs.
            _Type = (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.CashPaymentEvent;
            OnCreated();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CashPaymentEventLineTemplateBase" /> class.
        /// </summary>
        /// <param name="lazyLoader">Takes a lazyLoader.</param>
        /// <param name="loadInvoker">Takes an ILoadInvoker.</param>
        /// <summary>
        /// You must supply a LazyLoader if you want lazy loading to work.
        /// </summary>
        public CashPaymentEventLineTemplateBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            :this()
        {
            // The lazy loader and load invoker are set after the parameterless constructor, so
            // nothing during OnCreated can trigger a load.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Created for ISAPICashPaymentEventLineTemplate
        /// </summary>
        public virtual ISAPICashPaymentEventLineTemplateBase Clone()
        {
            throw new NotSupportedException();
        }

        int? ICashPaymentEventLineTemplateBase.AccountId
        {
            get
            {
                // Reading through this interface returns null when AccountId has no value.
                return this.AccountId;
            }
            set
            {
                this.AccountId = value;
            }
        }
        
        IMutableAmount ICashPaymentEventLineTemplateBase.Amount
        {
            get
            {
                // The wrapper is built on first use because it is not serialized and may be absent
                // after construction.
                if (_amount == null)
                {
                    InitializeAmount();
                }

                return _amount;
            }
        }

        [NonSerialized]
        private IMutableAmount _amount;

        private void InitializeAmount()
        {
            // The wrapper reads and writes the mapped Amount property, so edits through it raise
            // the normal change notifications.
            _amount = new MutableAmount(() => this.Amount.Value, _v => this.Amount = _v);
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // Rebuilds the non-serialized amount wrapper after deserialization.
            InitializeAmount();
        }

        IMutableAmount IAmountsLine.Amount
        {
            get { return ((ICashPaymentEventLineTemplateBase)this).Amount; }
        }

        int? IFinanceLine.AccountId
        {
            get { return ((ICashPaymentEventLineTemplateBase)this).AccountId;}
            set {((ICashPaymentEventLineTemplateBase)this).AccountId = value;}
        }
    }
}
