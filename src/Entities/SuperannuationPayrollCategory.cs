/*
 * Holds one superannuation payroll category as a persisted entity. Its settings (calculation
 * basis, limit, threshold, exclusion and the ids and types of the categories they refer to) are
 * kept as raw ints and decimals mapped to columns, and the superannuation interface sees them as
 * typed enums. Two reference value objects hold the calculation-basis and limit category
 * references: OnLoaded fills them from the stored id and type columns, and PrepareForInsert and
 * PrepareForUpdate write them back before saving. Exemptions live in a lazily created delegate
 * whose attach, insert, update and delete work is merged with the base category's. Every mapped
 * setter does nothing when the value is unchanged; otherwise it raises changing, assigns, raises
 * changed and forces change detection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region SuperannuationPayrollCategory


	/// <summary>
	/// Serializable, but the two navigation fields below are marked NonSerialized, so a
	/// deserialized instance has them null until they are reloaded or set again.
	/// </summary>
	[Serializable]
	public class SuperannuationPayrollCategory : PayrollCategory, ISAPISuperannuationPayrollCategory, ILoadable
	{
	    #region Private Members
	    private bool _PrintOnPayAdvice;
	    private int _CalculationBasis;
	    private decimal _CalculationBasisPercentage;
	    private decimal _CalculationBasisAmount;
	    private int _CalculationBasisPeriod;
	    private int _LimitType;
	    private decimal _LimitPercentage;
	    private decimal _LimitAmount;
	    private int _LimitBasisPeriod;
	    private int _CalculationBasisPayrollCategoryId;
	    private int _CalculationBasisPayrollCategoryType;
	    private int _LimitPayrollCategoryId;
	    private int _LimitPayrollCategoryType;
	    private decimal _Threshold;
	    private decimal _Exclusion;
	    /// <summary>
	    /// Navigation targets behind the private CalculationBasisPayrollCategory and
	    /// LimitPayrollCategory properties. Their ids are also kept in the Id fields above, which
	    /// the navigation setters keep in step.
	    /// </summary>
	    [NonSerialized] private PayrollCategoryBase _CalculationBasisPayrollCategory;
	    [NonSerialized] private PayrollCategoryBase _LimitPayrollCategory;
	    #endregion

	    #region Constructors
        /// <summary>
        /// Shared by every constructor through the chain to the default one. It makes sure both
        /// reference value objects exist, because OnLoaded writes into them without a null check.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChangedEvent);
            this._calculationBasisPayrollCategoryVO = new SuperannuationCalculationBasisPayrollCategoryRefVO();
            this._limitPayrollCategoryVO = new SuperannuationLimitPayrollCategoryRefVO();
        }

	    /// <summary>
	    /// New instances start as the SuperannuationSGC type with no navigation targets. Other
	    /// superannuation types must be set afterwards.
	    /// </summary>
	    public SuperannuationPayrollCategory() : base()
	    {
		    this._CalculationBasisPayrollCategory = null;
		    this._LimitPayrollCategory = null;
		    this._Type = (int)PayrollCategoryTypes.SuperannuationSGC; 
		
            OnCreated();
	    }

	    /// <summary>
	    /// Chains to the default constructor, so OnCreated has already run before the loader and
	    /// invoker are stored.
	    /// </summary>
	    public SuperannuationPayrollCategory(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker): this() 
	    {
		    this._LazyLoader = lazyLoader;
		    this._LoadInvoker = loadInvoker;
	    }
	    #endregion

	    #region Mapped Properties
	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("PrintOnPayAdvice")]
	    public bool PrintOnPayAdvice
	    {
		    get
		    {
			    return _PrintOnPayAdvice;
		    }
		    set
		    {
			    if (_PrintOnPayAdvice != value)
			    {
				    SendPropertyChanging();
				    this._PrintOnPayAdvice = value;
				    this.SendPropertyChanged("PrintOnPayAdvice");
				
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasis")]
	    public int CalculationBasis
	    {
		    get
		    {
			    return _CalculationBasis;
		    }
		    set
		    {
			    if (_CalculationBasis != value)
			    {
				    SendPropertyChanging();
				    this._CalculationBasis = value;
				    this.SendPropertyChanged("CalculationBasis");
				
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasisPercentage")]
	    public decimal CalculationBasisPercentage
	    {
		    get
		    {
                return this._CalculationBasisPercentage;
		    }
		    set
		    {
			    // The outer and inner checks test the same thing. Only a changed value is
			    // validated and stored.
			    if (_CalculationBasisPercentage != value)
			    {
                    if (_CalculationBasisPercentage != value)
                    {
                        // The converted result is thrown away; the call only checks that the value
                        // fits a precision-19, scale-6 decimal column, leaving 13 integer digits.
                        // For example 10,000,000,000,000 has 14 integer digits and fails. On
                        // failure the cause is wrapped in a HuxleyDataException and the field
                        // keeps its old value, with no change events raised.
                        try { SqlDecimal.ConvertToPrecScale(value, 19, 6); }
                        catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.ERR1016_HDE_Outside_Scale, e); }
                        SendPropertyChanging();
                        this._CalculationBasisPercentage = value;
                        this.SendPropertyChanged("CalculationBasisPercentage");
                        ((IEntityServices)this).ForceDetectChanges();
                    }
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasisAmount")]
	    public decimal CalculationBasisAmount
	    {
		    get
		    {
                return this._CalculationBasisAmount;
		    }
		    set
		    {
			    if (_CalculationBasisAmount != value)
			    {
                    if (_CalculationBasisAmount != value)
                    {
                        // Same precision-19, scale-6 check as CalculationBasisPercentage: a
                        // failing value raises HuxleyDataException and nothing is stored.
                        try { SqlDecimal.ConvertToPrecScale(value, 19, 6); }
                        catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.ERR1016_HDE_Outside_Scale, e); }
                        SendPropertyChanging();
                        this._CalculationBasisAmount = value;
                        this.SendPropertyChanged("CalculationBasisAmount");
                        ((IEntityServices)this).ForceDetectChanges();
                    }
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasisPeriod")]
	    public int CalculationBasisPeriod
	    {
		    get
		    {
			    return _CalculationBasisPeriod;
		    }
		    set
		    {
			    if (_CalculationBasisPeriod != value)
			    {
				    SendPropertyChanging();
				    this._CalculationBasisPeriod = value;
				    this.SendPropertyChanged("CalculationBasisPeriod");
				
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("LimitType")]
	    public int LimitType
	    {
		    get
		    {
			    return _LimitType;
		    }
		    set
		    {
			    if (_LimitType != value)
			    {
				    SendPropertyChanging();
				    this._LimitType = value;
				    this.SendPropertyChanged("LimitType");
				
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("LimitPercentage")]
	    public decimal LimitPercentage
	    {
		    get
		    {
                return this._LimitPercentage;
		    }
		    set
		    {
			    if (_LimitPercentage != value)
			    {
                    if (_LimitPercentage != value)
                    {
                        // Same precision-19, scale-6 check as the other decimal settings; a value
                        // that fails it is rejected before any change event.
                        try { SqlDecimal.ConvertToPrecScale(value, 19, 6); }
                        catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.ERR1016_HDE_Outside_Scale, e); }
                        SendPropertyChanging();
                        this._LimitPercentage = value;
                        this.SendPropertyChanged("LimitPercentage");
                        ((IEntityServices)this).ForceDetectChanges();
                    }
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("LimitAmount")]
	    public decimal LimitAmount
	    {
		    get
		    {
                return this._LimitAmount;
		    }
		    set
		    {
			    if (_LimitAmount != value)
			    {
                    if (_LimitAmount != value)
                    {
                        // Same precision-19, scale-6 check; the stored amount stays as it was if
                        // the check throws.
                        try { SqlDecimal.ConvertToPrecScale(value, 19, 6); }
                        catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.ERR1016_HDE_Outside_Scale, e); }
                        SendPropertyChanging();
                        this._LimitAmount = value;
                        this.SendPropertyChanged("LimitAmount");
                        ((IEntityServices)this).ForceDetectChanges();
                    }
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("LimitBasisPeriod")]
	    public int LimitBasisPeriod
	    {
		    get
		    {
			    return _LimitBasisPeriod;
		    }
		    set
		    {
			    if (_LimitBasisPeriod != value)
			    {
				    SendPropertyChanging();
				    this._LimitBasisPeriod = value;
				    this.SendPropertyChanged("LimitBasisPeriod");
				
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasisPayrollCategoryId")]
	    public int CalculationBasisPayrollCategoryId
	    {
		    get
		    {
			    return _CalculationBasisPayrollCategoryId;
		    }
		    set
		    {
			    if (_CalculationBasisPayrollCategoryId != value)
			    {
				    SendPropertyChanging();
				    this._CalculationBasisPayrollCategoryId = value;
				    this.SendPropertyChanged("CalculationBasisPayrollCategoryId");
				
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("CalculationBasisPayrollCategoryType")]
	    public int CalculationBasisPayrollCategoryType
	    {
		    get
		    {
			    return _CalculationBasisPayrollCategoryType;
		    }
		    set
		    {
			    if (_CalculationBasisPayrollCategoryType != value)
			    {
				    SendPropertyChanging();
				    this._CalculationBasisPayrollCategoryType = value;
				    this.SendPropertyChanged("CalculationBasisPayrollCategoryType");
				
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("LimitPayrollCategoryId")]
	    public int LimitPayrollCategoryId
	    {
		    get
		    {
			    return _LimitPayrollCategoryId;
		    }
		    set
		    {
			    if (_LimitPayrollCategoryId != value)
			    {
				    SendPropertyChanging();
				    this._LimitPayrollCategoryId = value;
				    this.SendPropertyChanged("LimitPayrollCategoryId");
				
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("LimitPayrollCategoryType")]
	    public int LimitPayrollCategoryType
	    {
		    get
		    {
			    return _LimitPayrollCategoryType;
		    }
		    set
		    {
			    if (_LimitPayrollCategoryType != value)
			    {
				    SendPropertyChanging();
				    this._LimitPayrollCategoryType = value;
				    this.SendPropertyChanged("LimitPayrollCategoryType");
				
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("Threshold")]
	    public decimal Threshold
	    {
		    get
		    {
                return this._Threshold;
		    }
		    set
		    {
			    if (_Threshold != value)
			    {
                    if (_Threshold != value)
                    {
                        // Same precision-19, scale-6 check as the other decimal settings.
                        try { SqlDecimal.ConvertToPrecScale(value, 19, 6); }
                        catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.ERR1016_HDE_Outside_Scale, e); }
                        SendPropertyChanging();
                        this._Threshold = value;
                        this.SendPropertyChanged("Threshold");
                        ((IEntityServices)this).ForceDetectChanges();
                    }
			    }
            }
        }

	    [Mapped]
	    [System.ComponentModel.DataAnnotations.Schema.Column("Exclusion")]
	    public decimal Exclusion
	    {
		    get
		    {
                return this._Exclusion;
		    }
		    set
		    {
			    if (_Exclusion != value)
			    {
                    if (_Exclusion != value)
                    {
                        // Same precision-19, scale-6 check as the other decimal settings.
                        try { SqlDecimal.ConvertToPrecScale(value, 19, 6); }
                        catch (Exception e) { throw new HuxleyDataException(ExceptionCodes.ERR1016_HDE_Outside_Scale, e); }
                        SendPropertyChanging();
                        this._Exclusion = value;
                        this.SendPropertyChanged("Exclusion");
                        ((IEntityServices)this).ForceDetectChanges();
                    }
			    }
            }
        }


	    #endregion

	    #region Mapped Properties for Child Entities
	    /// <summary>
	    /// Private navigation to the category named by CalculationBasisPayrollCategoryId. Outside
	    /// code reaches the reference through the value object instead.
	    /// </summary>
	    [Mapped]
		private PayrollCategoryBase CalculationBasisPayrollCategory
		{
			get
			{
				// When a lazy loader is present, each read asks it to load the navigation by name.
				// The load invoker, if set, then gets the current field value, which may still be
				// null.
				if(this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "CalculationBasisPayrollCategory");	  
				}

                _LoadInvoker?.Invoke(_CalculationBasisPayrollCategory);

                return this._CalculationBasisPayrollCategory;
			}
			set
			{
				if (this._CalculationBasisPayrollCategory != value)
				{
					this.SendPropertyChanging();
					this._CalculationBasisPayrollCategory = value;
					this.SendPropertyChanged("CalculationBasisPayrollCategory");
				
					// Keeps the foreign key in step with the navigation. The id is taken from the
					// target's RealId, or reset to 0 when the target is cleared. The field is
					// written directly, so no CalculationBasisPayrollCategoryId change event is
					// raised; only the navigation's event fires.
					if(value != null)
					{
						this._CalculationBasisPayrollCategoryId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._CalculationBasisPayrollCategoryId = 0;
					}

                    ((IEntityServices)this).ForceDetectChanges();
                 }
			}
		}
	    /// <summary>
	    /// Private navigation to the category named by LimitPayrollCategoryId, loaded the same way
	    /// as CalculationBasisPayrollCategory.
	    /// </summary>
	    [Mapped]
		private PayrollCategoryBase LimitPayrollCategory
		{
			get
			{
				if(this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "LimitPayrollCategory");	  
				}

                _LoadInvoker?.Invoke(_LimitPayrollCategory);

                return this._LimitPayrollCategory;
			}
			set
			{
				if (this._LimitPayrollCategory != value)
				{
					this.SendPropertyChanging();
					this._LimitPayrollCategory = value;
					this.SendPropertyChanged("LimitPayrollCategory");
				
					// Writes the limit id straight to its field: the target's RealId when one is
					// set, or 0 when cleared. This skips the LimitPayrollCategoryId setter and its
					// change event.
					if(value != null)
					{
						this._LimitPayrollCategoryId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._LimitPayrollCategoryId = 0;
					}

                    ((IEntityServices)this).ForceDetectChanges();
                 }
			}
		}
	    #endregion Mapped Properties for Child Entities

	    #region Copy Constructor
	    /// <summary>
	    /// Runs the default constructor first so the handler and fresh value objects exist. Copy
	    /// then replaces them with clones of the source's.
	    /// </summary>
	    protected SuperannuationPayrollCategory(SuperannuationPayrollCategory source): this()
	    {
		    Copy(source);
	    }
	    #endregion

        #region ValueObjectDelegates

        /// <summary>
        /// References exposed through the superannuation interface. OnLoaded and
        /// CopyPayrollCategoryRefVOToDataEntity move them to and from the id and type columns.
        /// </summary>
        private VALNEVIK.Huxley.API.ValueObjects.ISuperannuationCalculationBasisPayrollCategoryRef _calculationBasisPayrollCategoryVO;
        private VALNEVIK.Huxley.API.ValueObjects.ISuperannuationLimitPayrollCategoryRef _limitPayrollCategoryVO;

        #endregion ValueObjectDelegates

        #region PayrollExemptions

        private IPayrollExemptions<ISuperannuationExemptPayrollCategoryRef, SuperExemptPayrollCategoryType> exemptionsDelegate;

        /// <summary>
        /// Created on first access with this entity as its parent. Copy leaves it null when the
        /// source never created one, so it is then built fresh on first use.
        /// </summary>
        private IPayrollExemptions<ISuperannuationExemptPayrollCategoryRef, SuperExemptPayrollCategoryType> ExemptionsDelegate
        {
            get
            {
                if (exemptionsDelegate == null)
                {
                    exemptionsDelegate = new PayrollExemptions<SuperannuationExemptPayrollCategoryRefVO, ISuperannuationExemptPayrollCategoryRef, SuperExemptPayrollCategoryType>(this);
                }
                return exemptionsDelegate;
            }
        }

        #endregion PayrollExemptions


        #region Calculation Base Payroll Category Properties

        /// <summary>
        /// Calculation basis as it was when the entity was loaded, recorded by OnLoaded and carried
        /// over by Copy. Callers can compare it with the current CalculationBasis to see whether
        /// the basis changed since loading.
        /// </summary>
        private VALNEVIK.Huxley.API.Enums.Payroll.SuperannuationCalculationBasis _originalCalculationBasis;

        public VALNEVIK.Huxley.API.Enums.Payroll.SuperannuationCalculationBasis OriginalCalculationBasis
        {
            get { return _originalCalculationBasis; }
            private set { _originalCalculationBasis = value; }
        }

        /// <summary>
        /// The interface reads the stored int as an enum with a plain cast, so the value is not
        /// checked against the enum's defined members. Writes go through the int setter and raise
        /// its change events.
        /// </summary>
        VALNEVIK.Huxley.API.Enums.Payroll.SuperannuationCalculationBasis ISuperannuationPayrollCategory.CalculationBasis
        {
            get { return (VALNEVIK.Huxley.API.Enums.Payroll.SuperannuationCalculationBasis)this.CalculationBasis; }
            set { this.CalculationBasis = (int)value; }
        }

        VALNEVIK.Huxley.API.Enums.Payroll.SuperannuationCalculationBasisPeriod ISuperannuationPayrollCategory.CalculationBasisPeriod
        {
            get { return (VALNEVIK.Huxley.API.Enums.Payroll.SuperannuationCalculationBasisPeriod)this.CalculationBasisPeriod; }
            set { this.CalculationBasisPeriod = (int)value; }
        }

        VALNEVIK.Huxley.API.Enums.Payroll.PayrollCategoryLimit ISuperannuationPayrollCategory.LimitType
        {
            get { return (VALNEVIK.Huxley.API.Enums.Payroll.PayrollCategoryLimit)this.LimitType; }
            set { this.LimitType = (int)value; }
        }

        VALNEVIK.Huxley.API.Enums.Payroll.SuperLimitBasisPeriod ISuperannuationPayrollCategory.LimitBasisPeriod
        {
            get { return (VALNEVIK.Huxley.API.Enums.Payroll.SuperLimitBasisPeriod)this.LimitBasisPeriod; }
            set { this.LimitBasisPeriod = (int)value; }
        }

        #endregion

        #region Value Object - Copy relationship

        /// <summary>
        /// Gets and sets the value object itself, not the columns; a new reference reaches the id
        /// and type columns only when PrepareForInsert or PrepareForUpdate runs. Setting null makes
        /// that copy skip this reference.
        /// </summary>
        ISuperannuationCalculationBasisPayrollCategoryRef ISuperannuationPayrollCategory.CalculationBasisPayrollCategory
        {
            get { return _calculationBasisPayrollCategoryVO; }
            set { _calculationBasisPayrollCategoryVO = value; }
        }

        ISuperannuationLimitPayrollCategoryRef ISuperannuationPayrollCategory.LimitPayrollCategory
        {
            get { return _limitPayrollCategoryVO; }
            set { _limitPayrollCategoryVO = value; }
        }

        #endregion ValueObject - Copy relationship

        /// <summary>
        /// Reading this creates the exemptions delegate if it does not yet exist.
        /// </summary>
        public IList<ISuperannuationExemptPayrollCategoryRef> ExemptPayrollCategories => ExemptionsDelegate.Exemptions;

        #region Copy
        /// <summary>
        /// Value objects are cloned rather than shared, so editing the copy's references leaves the
        /// source unchanged. When the source's reference is null, the one made by OnCreated is
        /// kept.
        /// </summary>
        protected void Copy(SuperannuationPayrollCategory other)
		{
			base.Copy(other);
			this._originalCalculationBasis = other._originalCalculationBasis;

            if (other._calculationBasisPayrollCategoryVO != null)
            {
                _calculationBasisPayrollCategoryVO = ((SuperannuationCalculationBasisPayrollCategoryRefVO)other._calculationBasisPayrollCategoryVO).Clone();
            }

            if (other._limitPayrollCategoryVO != null)
            {
                _limitPayrollCategoryVO = ((SuperannuationLimitPayrollCategoryRefVO)other._limitPayrollCategoryVO).Clone();
            }

			if(other.exemptionsDelegate != null)
			{
				// The cloned exemptions still point at the source as parent. They are re-parented
				// to this copy so their later save work belongs to it.
				this.exemptionsDelegate = other.exemptionsDelegate.Clone();
				this.exemptionsDelegate.SetParentPayrollCategory(this);
			}
        }
        #endregion

        #region ILoadable

        /// <summary>
        /// Runs after the entity is loaded. It turns the stored id and type columns into the two
        /// reference value objects and records the loaded calculation basis. Example:
        /// CalculationBasisPayrollCategoryType 2 with id 15 gives a value object holding id 15 and
        /// the enum member cast from 2. It expects both value objects to be non-null.
        /// </summary>
        public void OnLoaded()
        {
            this._calculationBasisPayrollCategoryVO.PayrollCategoryId = CalculationBasisPayrollCategoryId;
            this._calculationBasisPayrollCategoryVO.PayrollCategoryTypeEnum = (SuperCalculationBasisPayrollCategoryType)CalculationBasisPayrollCategoryType;
            this._limitPayrollCategoryVO.PayrollCategoryId = LimitPayrollCategoryId;
            this._limitPayrollCategoryVO.PayrollCategoryTypeEnum = (SuperLimitPayrollCategoryType)LimitPayrollCategoryType;
            this.OriginalCalculationBasis = (SuperannuationCalculationBasis)CalculationBasis;
        }
        #endregion ILoadable

        #region PrepareForInsert

        /// <summary>
        /// Copies each non-null reference value object back into its type and id columns through
        /// the public setters. A value that differs therefore raises change events and forces
        /// change detection, and an unchanged one does nothing.
        /// </summary>
        void CopyPayrollCategoryRefVOToDataEntity()
        {
            if (this._calculationBasisPayrollCategoryVO != null)
            {
                this.CalculationBasisPayrollCategoryType = (int)this._calculationBasisPayrollCategoryVO.PayrollCategoryTypeEnum;
                this.CalculationBasisPayrollCategoryId = this._calculationBasisPayrollCategoryVO.PayrollCategoryId;
            }
            

            if (this._limitPayrollCategoryVO != null)
            {
                this.LimitPayrollCategoryType = (int)this._limitPayrollCategoryVO.PayrollCategoryTypeEnum;
                this.LimitPayrollCategoryId = this._limitPayrollCategoryVO.PayrollCategoryId;
            }
        }
        /// <summary>
        /// For an insert the reference columns are filled before the base preparation runs. The
        /// exemptions are prepared last, after the category itself.
        /// </summary>
        public override void PrepareForInsert()
        {
            CopyPayrollCategoryRefVOToDataEntity();
            base.PrepareForInsert();
            ExemptionsDelegate.PrepareForInsert();
        }

        #endregion PrepareForInsert

        #region GetListForAttach

        /// <summary>
        /// Concat is deferred: the exemption entries are read from the delegate only when the
        /// result is enumerated.
        /// </summary>
        public override IEnumerable<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetListForAttach()
        {
            return base.GetListForAttach().Concat(ExemptionsDelegate.GetListForAttach());
        }

        #endregion GetListForAttach

        #region GetChangeListForDelete

        /// <summary>
        /// The delete change list holds the category's own entries merged with those of its
        /// exemptions, so a delete also covers the exemption rows.
        /// </summary>
        public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
        {
            var payrollCategoryChangeList = base.GetChangeListForDelete();
            var exemptionChangeList = ExemptionsDelegate.GetChangeListForDelete();

            return payrollCategoryChangeList.MergeWith(exemptionChangeList);
        }
        #endregion GetChangeListForDelete

        #region PrepareForUpdate

        /// <summary>
        /// For an update the base preparation runs first, then the reference columns are refreshed
        /// from the value objects, then the exemptions are prepared.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            CopyPayrollCategoryRefVOToDataEntity();
            ExemptionsDelegate.PrepareForUpdate();
        }

        #endregion PrepareForUpdate

        #region GetChangeListForUpdate

        /// <summary>
        /// Same merge as for delete: the base category's update changes are combined with the
        /// exemption delegate's changes.
        /// </summary>
        public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForUpdate()
        {
            var payrollCategoryChangeList = base.GetChangeListForUpdate();
            var exemptionChangeList = ExemptionsDelegate.GetChangeListForUpdate();

            return payrollCategoryChangeList.MergeWith(exemptionChangeList);
        }

        #endregion GetChangeListForUpdate

        /// <summary>
        /// The five payroll category type ids handled by this class, including the
        /// SuperannuationSGC default set by the constructor.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> SuperannuationPayrollCategory_TypeIds = new List<int>()
            { (int)PayrollCategoryTypes.Superannuation,
            (int)PayrollCategoryTypes.SuperannuationSalaryPackaging,
            (int)PayrollCategoryTypes.SuperannuationSalaryPackaging_Personal,
            (int)PayrollCategoryTypes.SuperannuationSGC,
            (int)PayrollCategoryTypes.SuperannuationSalaryPackaging_Business };


    }
	#endregion
}
