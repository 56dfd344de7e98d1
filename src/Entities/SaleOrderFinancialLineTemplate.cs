/*
 * Represents one financial line on a sale order template and maps its account, job, tax code,
 * amount, foreign amount and date to database columns. Each mapped setter does nothing when the
 * value is unchanged. Otherwise it checks the value fits its SQL column type, raises changing and
 * changed notifications around the assignment, and forces change detection. The account, job and
 * tax code getters first ask the lazy loader and load invoker to fill the reference. Their setters
 * copy the referenced entity's id into the matching id field. Interface views expose Amount
 * through a wrapper that reads and writes the public Amount property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// SaleOrderFinancialLineTemplate
    /// </summary>
    [Serializable]
    public partial class SaleOrderFinancialLineTemplate : SaleOrderLineTemplateBase, ISAPISaleOrderFinancialLineTemplate,
        ISaleOrderFinancialLineTemplate, API.IFinanceTaxCodeLine, API.IFinanceLine, API.IDescriptionLine, IAmountsLine
    {
        #region Fields
        /// <summary>
        /// Id fields are also written directly by the reference setters, which skips the id
        /// properties' own notifications and change detection.
        /// </summary>
        private int? _AccountId;
        private decimal _Amount;
        private decimal _AmountForeign;
        private int? _JobId;
        private int? _TaxCodeId;
        private DateTime? _Date;

        /// <summary>
        /// Account and Job are left out of serialization, but _TaxCode has no such marker, so a
        /// serialized copy keeps its loaded tax code.
        /// </summary>
        [NonSerialized]
        private Account _Account;

        [NonSerialized]
        private Job _Job;
        
        private TaxCode _TaxCode;

        /// <summary>
        /// Cached wrapper over Amount: replaced on each read through the interface and cleared by
        /// ResetParent.
        /// </summary>
        [NonSerialized] private IMutableAmount _amount;


        #endregion

        /// <summary>
        /// _Amount already starts at zero, so the setter's equality guard skips this assignment and
        /// no notification is raised during construction.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
            Amount = decimal.Zero;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaleOrderFinancialLineTemplate" /> class.
        /// </summary>
        public SaleOrderFinancialLineTemplate()
        {
            _Account = null;
            _Job = null;
            _TaxCode = null;
            // Derived constructors run after this one and overwrite _Type with their own line
            // type.
            _Type = (int) SaleOrderLineType.HeaderFinancial;
            OnCreated();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaleOrderFinancialLineTemplate" /> class.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader.</param>
        /// <param name="loadInvoker">The load invoker.</param>
        public SaleOrderFinancialLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            // The parameterless constructor has already run, so the type is set and the handler is
            // subscribed before the loaders are stored for the reference getters.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }


        #region Properties

        #region Database column properties

        /// <summary>
        /// Gets or sets the AccountId
        /// </summary>       
        [MappedAttribute]
        [Column("AccountId")]
        public int? AccountId
        {
            get { return _AccountId;}
            set
            {
                // An equal value returns early: no notifications and no forced change detection.
                if (_AccountId != value)
                {
                    SendPropertyChanging();
                    _AccountId = value;
                    SendPropertyChanged("AccountId");
                    ((Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Amount
        /// </summary>       
        [MappedAttribute]
        [Column("Amount")]
        public decimal Amount
        {
            get { return _Amount;}
            set
            {
                if (_Amount != value)
                {
                    try
                    {
                        // Only a check: the converted result is discarded, so the stored value
                        // keeps the caller's digits. A value needing more than 13 digits before
                        // the point, such as 12345678901234, cannot fit precision 19 with scale 6.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        // The field is still unchanged here, because the check comes before the
                        // assignment.
                        throw new HuxleyDataException(ExceptionCodes.SETTER_VALIDATION_ERROR, ex);
                    }
                    // Changing is raised before the assignment and changed after it, so listeners
                    // can see the old value and then the new one.
                    SendPropertyChanging();
                    _Amount = value;
                    SendPropertyChanged("Amount");
                    ((Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the AmountForeign
        /// </summary>       
        [MappedAttribute]
        [Column("AmountForeign")]
        public decimal AmountForeign
        {
            get { return _AmountForeign;}
            set
            {
                if (_AmountForeign != value)
                {
                    try
                    {
                        // Same precision 19, scale 6 check as Amount; a failure leaves
                        // AmountForeign unchanged.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.SETTER_VALIDATION_ERROR, ex);
                    }
                    SendPropertyChanging();
                    _AmountForeign = value;
                    SendPropertyChanged("AmountForeign");
                    ((Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobId
        /// </summary>       
        [MappedAttribute]
        [Column("JobId")]
        public int? JobId
        {
            get { return _JobId;}
            set
            {
                if (_JobId != value)
                {
                    SendPropertyChanging();
                    _JobId = value;
                    SendPropertyChanged("JobId");
                    ((Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the TaxCodeId
        /// </summary>       
        [MappedAttribute]
        [Column("TaxCodeId")]
        public int? TaxCodeId
        {
            get { return _TaxCodeId;}
            set
            {
                if (_TaxCodeId != value)
                {
                    SendPropertyChanging();
                    _TaxCodeId = value;
                    SendPropertyChanged("TaxCodeId");
                    ((Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Date
        /// </summary>
        [MappedAttribute]
        [Column("Date", TypeName = "datetime")]
        public DateTime? Date
        {
            get { return _Date; }
            set
            {
                if (_Date != value)
                {
                    // Null clears the date and skips the range check.
                    if (value != null)
                    {
                        // Rejects values the SQL datetime column cannot hold. For example,
                        // DateTime.MinValue falls below SqlDateTime.MinValue and throws before any
                        // notification.
                        if (value.Value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value.Value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                        {
                            throw new HuxleyDataException(ExceptionCodes.SETTER_VALIDATION_ERROR, "Invalid Date",
                                value);
                        }
                    }
                    SendPropertyChanging();
                    _Date = value;
                    SendPropertyChanged("Date");
                    ((Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Account
        /// </summary>       
        [MappedAttribute]
        private Account Account
        {
            get 
            {
                // Both calls are null-conditional, so an instance built without loaders just
                // returns whatever the field holds.
                _LazyLoader?.Load(this, "Account");
                _LoadInvoker?.Invoke(_Account);
                return _Account; 
            }
            set
            {
                if (_Account != value)
                {
                    SendPropertyChanging();
                    _Account = value;
                    SendPropertyChanged("Account");
                    // Only "Account" changed is raised. The id is taken from the entity's RealId
                    // and written straight to the field. Setting AccountId alone does not clear or
                    // reload _Account.
                    if(value != null)
                    {
                        _AccountId = ((Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        _AccountId = null;
                    }
                    ((Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Job
        /// </summary>       
        [MappedAttribute]
        private Job Job
        {
            get 
            {
                // Loads the job reference the same way as Account before returning it.
                _LazyLoader?.Load(this, "Job");
                _LoadInvoker?.Invoke(_Job);
                return _Job; 
            }
            set
            {
                if (_Job != value)
                {
                    SendPropertyChanging();
                    _Job = value;
                    SendPropertyChanged("Job");
                    if(value != null)
                    {
                        // Keeps JobId in step with the assigned job; null clears it.
                        _JobId = ((Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        _JobId = null;
                    }
                    ((Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the TaxCode
        /// </summary>       
        [MappedAttribute]
        public TaxCode TaxCode
        {
            get 
            {
                // Loads the tax code reference before returning it; this is the only reference
                // property here that is public.
                _LazyLoader?.Load(this, "TaxCode");
                _LoadInvoker?.Invoke(_TaxCode);
                return _TaxCode; 
            }
            set
            {
                if (_TaxCode != value)
                {
                    SendPropertyChanging();
                    _TaxCode = value;
                    SendPropertyChanged("TaxCode");
                    if(value != null)
                    {
                        // Keeps TaxCodeId in step with the assigned tax code; assigning null
                        // clears the id.
                        _TaxCodeId = ((Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        _TaxCodeId = null;
                    }
                    ((Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region CSLA standard properties
        #endregion
        #endregion

        #region Implementation of IAmountsLine

        IMutableAmount IAmountsLine.Amount
        {
            // Delegates to the ISaleOrderFinancialLineTemplate view, so both interfaces get their
            // wrapper the same way.
            get { return ((ISaleOrderFinancialLineTemplate)this).Amount; }
        }

        decimal? IAmountsLine.AmountForeign
        {
            get { return AmountForeign; }
            // A null foreign amount is stored as zero. If the previous value was 5, setting null
            // raises the usual notifications and leaves 0.
            set { AmountForeign = value ?? 0; }
        }

        #endregion

        /// <summary>
        /// Create a copy of the current instance (prior to data being modified).
        /// </summary>
        protected SaleOrderFinancialLineTemplate(SaleOrderFinancialLineTemplate source) : this()
        {
            // this() runs first, so the copy starts as HeaderFinancial with its handler subscribed
            // before the parent and entity data are copied.
            Parent = source.Parent;
            CopyEntity(source);
        }

        public override ISAPISaleOrderLineTemplateBase Clone()
        {
            // Builds the copy through the protected copy constructor; derived templates override
            // Clone so the copy keeps their own type.
            return new SaleOrderFinancialLineTemplate(this);
        }

        #region Implementation of ISaleOrderFinancialLineTemplate

        IMutableAmount ISaleOrderFinancialLineTemplate.Amount
        {
            get
            {
                // Each read replaces the cached wrapper with a new one. Because the wrapper works
                // through the Amount property, writes through it still get the precision check and
                // notifications.
                InitializeAmount();
                return _amount;
            }
        }

        decimal? ISaleOrderFinancialLineTemplate.AmountForeign
        {
            get { return AmountForeign; }
            set { AmountForeign = value ?? 0; }
        }

        private void InitializeAmount()
        {
            _amount = new MutableAmount(() => Amount, _v => Amount = _v);
        }

        protected override void ResetParent(SaleOrderTemplate newParent)
        {
            // Only the cached wrapper is dropped; newParent is not used here.
            _amount = null;
        }
    #endregion

        /// <summary>
        /// Lists the line types that share this financial template shape, including freight, which
        /// the freight template subclass uses.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> SaleOrderFinancialLineTemplate_TypeIds = new List<int> { (int)SaleOrderLineType.HeaderFinancial, (int)SaleOrderLineType.HeaderInitial, (int)SaleOrderLineType.HeaderFreight, (int)SaleOrderLineType.HeaderMoney, (int)SaleOrderLineType.HeaderPrepayment, (int)SaleOrderLineType.HeaderProgress, (int)SaleOrderLineType.HeaderRecon };
    }
}
