/*
 * Maps a wage payroll category to the database, adding pay rate, pay rate multiplier, fixed hourly
 * rate, auto-adjust flag, wage type and back-fill year columns to the PayrollCategory base, and
 * exposes them through several payroll interfaces. Each mapped setter acts only on a real change:
 * it raises the changing notification, assigns, raises the changed notification and then forces
 * change detection, and the decimal setters first check the value against a SQL decimal(19,6).
 * Exemption references live in a delegate created on first use, and the insert, update, attach and
 * delete hooks combine its results with those of the base class. Clone and the copy constructor go
 * through Copy, which clones that delegate and re-parents it to the new instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Core.API;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Linq;
	using System.Collections.Generic;

	using Huxley.Core.API;
	using VALNEVIK.Huxley.API;
	using System.ComponentModel.DataAnnotations.Schema;
	using VALNEVIK.Huxley.BusinessLayer.ValueObjects;

    /// <summary>
    /// Represents a wages payroll category.
    /// </summary>
    [Serializable]
    public class WagesPayrollCategory : PayrollCategory, ISAPIWagesPayrollCategory, VALNEVIK.Huxley.API.Entities.PayrollAU.IWagesPayrollCategory, VALNEVIK.Huxley.API.Core.ICloneable<ISAPIWagesPayrollCategory>
    {
        /// <summary>
        /// PayRateMultiplier.
        /// </summary>
        private decimal _PayRateMultiplier;

        /// <summary>
        /// FixedHourlyPayRate.
        /// </summary>
        private decimal _FixedHourlyPayRate;

        /// <summary>
        /// PayRate.
        /// </summary>
        private int _PayRate;

        /// <summary>
        /// AutoAdjustBase.
        /// </summary>
        private bool _AutoAdjustBase;
        /// <summary>
        /// Both are nullable columns; a null WageType is turned into Unlimited when it is read
        /// through IWagesPayrollCategory.WageType.
        /// </summary>
        private int? _WageType;
        private int? _BackFillYear;

        /// <summary>
        /// EmployeePayrollDetailsLine.
        /// </summary>
        private ICollection<EmployeePayrollDetailsLine> _EmployeePayrollDetailsLine;

        /// <summary>
        /// Exemptions Delegate
        /// </summary>
        private IPayrollExemptions<IWagesExemptPayrollCategoryRef, WagesExemptPayrollCategoryType> exemptionsDelegate = null;
        /// <summary>
        /// Type Id.
        /// </summary>
        [System.NonSerialized()]
        public static int WagesPayrollCategory_TypeId = 2;

        /// <summary>
        /// Runs last in the parameterless constructor, and the lazy-loading and copy constructors
        /// chain to that constructor, so every instance subscribes OnPropertyChangedEvent to its
        /// own PropertyChanged.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WagesPayrollCategory"/> class.
        /// </summary>
        public WagesPayrollCategory()
        {
            // The set calls attach_ and detach_EmployeePayrollDetailsLine as lines are added or
            // removed, which keeps each line's PayrollCategory equal to the category that holds
            // it.
            _EmployeePayrollDetailsLine = new NotifyingHashSet<EmployeePayrollDetailsLine>(this, attach_EmployeePayrollDetailsLine, detach_EmployeePayrollDetailsLine);
            // Same value as WagesPayrollCategory_TypeId and matches the WagesPayrollCategory
            // result of GetPayrollCategoryType.
            _Type = 2;
            this.OnCreated();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WagesPayrollCategory"/> class with lazy-loading.
        /// </summary>
        /// <param name="lazyLoader">Lazy-loader instance.</param>
        /// <param name="loadInvoker">Load invoker instance.</param>
        public WagesPayrollCategory(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            // Assigned after this() has run, so the detail line set already exists when the
            // EmployeePayrollDetailsLine getter first hands it to the loader and invoker.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// PayRateMultiplier.
        /// </summary>
        [Mapped, System.ComponentModel.DataAnnotations.Schema.Column("PayRateMultiplier")]
        public decimal PayRateMultiplier
        {
            get
            {
                return this._PayRateMultiplier;
            }
            set
            {
                if (this._PayRateMultiplier != value)
                {
                    try
                    {
                        // The converted value is discarded; the call only acts as a range check
                        // against precision 19, scale 6. That leaves 19 − 6 = 13 digits before the
                        // point, so a value such as 12345678901234m, with 14 integer digits,
                        // throws here.
                        var _DecimalVal = System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale
                            (new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        // When the check fails, the field keeps its old value and no change
                        // notification is raised.
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.UnSupportedValueForDBField, ex);
                    }
                    // Changing is raised before the assignment and changed after it, so listeners
                    // see both the old and the new state; ForceDetectChanges then makes the
                    // context record the new value.
                    SendPropertyChanging();
                    this._PayRateMultiplier = value;
                    SendPropertyChanged("PayRateMultiplier");
                    (this as VALNEVIK.Huxley.Utilities.Context.IEntityServices)
                        .ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// FixedHourlyPayRate.
        /// </summary>
        [Mapped, System.ComponentModel.DataAnnotations.Schema.Column("FixedHourlyPayRate")]
        public decimal FixedHourlyPayRate
        {
            get
            {
                return this._FixedHourlyPayRate;
            }
            set
            {
                if (this._FixedHourlyPayRate != value)
                {
                    try
                    {
                        // Same precision 19, scale 6 check as PayRateMultiplier, with the same
                        // rejection of values over 13 integer digits.
                        var _DecimalVal = System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale
                            (new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.UnSupportedValueForDBField, ex);
                    }
                    SendPropertyChanging();
                    this._FixedHourlyPayRate = value;
                    SendPropertyChanged("FixedHourlyPayRate");
                    (this as VALNEVIK.Huxley.Utilities.Context.IEntityServices)
                        .ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// PayRate.
        /// </summary>
        [Mapped, System.ComponentModel.DataAnnotations.Schema.Column("PayRate")]
        public int PayRate
        {
            get
            {
                return this._PayRate;
            }
            set
            {
                if (this._PayRate != value)
                {
                    // No range check here; the int holds the HourlyWagesPayRate value that the
                    // explicit interface property casts to and from.
                    SendPropertyChanging();
                    this._PayRate = value;
                    SendPropertyChanged("PayRate");
                    (this as VALNEVIK.Huxley.Utilities.Context.IEntityServices)
                        .ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// AutoAdjustBase.
        /// </summary>
        [Mapped, System.ComponentModel.DataAnnotations.Schema.Column("AutoAdjustBase")]
        public bool AutoAdjustBase
        {
            get
            {
                return this._AutoAdjustBase;
            }
            set
            {
                if (this._AutoAdjustBase != value)
                {
                    SendPropertyChanging();
                    this._AutoAdjustBase = value;
                    SendPropertyChanged("AutoAdjustBase");
                    (this as VALNEVIK.Huxley.Utilities.Context.IEntityServices)
                        .ForceDetectChanges();
                }
            }
        }

        [Mapped, Column("WageType")]
        public int? WageType
        {
            get => _WageType;
            set
            {
                // Nullable comparison: null to null counts as no change, while null to 0, or 0 to
                // null, counts as a change and raises notifications.
                if (_WageType != value)
                {
                    SendPropertyChanging();
                    _WageType = value;
                    SendPropertyChanged("WageType");
                    (this as VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
                }
            }
        }

        [Mapped, Column("BackFillYear")]
        public int? BackFillYear
        {
            get => _BackFillYear;
            set
            {
                if (_BackFillYear != value)
                {
                    SendPropertyChanging();
                    _BackFillYear = value;
                    SendPropertyChanged("BackFillYear");
                    (this as VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// EmployeePayrollDetailsLine.
        /// </summary>
        [Mapped]
        public ICollection<EmployeePayrollDetailsLine> EmployeePayrollDetailsLine
        {
            get
            {
                // On every read the navigation is loaded when a lazy loader was supplied, and the
                // load invoker is then given the backing collection.
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "EmployeePayrollDetailsLine");
                }
                this._LoadInvoker?.Invoke(_EmployeePayrollDetailsLine);
                return this._EmployeePayrollDetailsLine;
            }
            set
            {
                // Replaces the collection without a changing notification; entity services are
                // injected only when the new value is a NotifyingHashSet, and any other collection
                // type is stored as it is.
                this._EmployeePayrollDetailsLine = value;
                (value as NotifyingHashSet<EmployeePayrollDetailsLine>)?.InjectEntityServices(this);
                (this as VALNEVIK.Huxley.Utilities.Context.IEntityServices)
                    .ForceDetectChanges();
            }
        }

        private void attach_EmployeePayrollDetailsLine(EmployeePayrollDetailsLine entity)
        {
            SendPropertyChanging();
            // SendPropertyChanging is raised on this category before the line's back-reference is
            // changed.
            entity.PayrollCategory = this;
        }

        private void detach_EmployeePayrollDetailsLine(EmployeePayrollDetailsLine entity)
        {
            SendPropertyChanging();
            entity.PayrollCategory = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WagesPayrollCategory"/> class as a copy of another.
        /// </summary>
        /// <param name="source"></param>
        protected WagesPayrollCategory(WagesPayrollCategory source) : this()
        {
            // Copy runs after this(), so the copy starts with type 2 and a new, empty detail line
            // set; Copy does not fill that set.
            Copy(source);
        }

        private IPayrollExemptions<IWagesExemptPayrollCategoryRef, WagesExemptPayrollCategoryType> ExemptionsDelegate
        {
            get
            {
                // The delegate is built with this category as its parent the first time any
                // exemption member or persistence hook needs it.
                if (exemptionsDelegate == null)
                {
                    exemptionsDelegate = new PayrollExemptions<WagesExemptPayrollCategoryRefVO, IWagesExemptPayrollCategoryRef, WagesExemptPayrollCategoryType>(this);
                }
                return exemptionsDelegate;
            }
        }

        /// <summary>
        /// Returns the PayrollCategoryType.
        /// </summary>
        /// <returns></returns>
        public override PayrollCategoryType GetPayrollCategoryType()
        {
            return PayrollCategoryType.WagesPayrollCategory;
        }

        #region VALNEVIK.Huxley.API.Entities.PayrollAU.IWagesPayrollCategory Members

        /// <summary>
        /// Plain casts in both directions; an int that matches no HourlyWagesPayRate member passes
        /// through unchanged.
        /// </summary>
        HourlyWagesPayRate IWagesPayrollCategory.PayRate
        {
            get { return (HourlyWagesPayRate)PayRate; }
            set { PayRate = (int)value; }
        }

        WagePayrollCategoryType IWagesPayrollCategory.WageType
        {
            get
            {
                // A read through this interface can write to the entity: a null WageType is set to
                // Unlimited, which raises notifications and forces change detection.
                if (WageType == null)
                {
                    WageType = (int)WagePayrollCategoryType.Unlimited;
                }

                return (WagePayrollCategoryType)WageType;
            }
            set
            {
                WageType = (int)value;
            }
        }

        /// <summary>
        /// Not a mapped column, so the flag lives only in memory; Copy carries it over, and
        /// CreateFromDynamic leaves it false.
        /// </summary>
        private bool _isExcludedFromSuperGuarantee = false;
        bool IWagesPayrollCategory.IsExcludedFromSuperGuarantee
        {
            get { return _isExcludedFromSuperGuarantee; }
            set { _isExcludedFromSuperGuarantee = value; }
        }

        /// <summary>
        /// Passes straight through to the base IsSystem property.
        /// </summary>
        bool ISAPIWagesPayrollCategory.IsSystem
        {
            get { return IsSystem; }
            set { IsSystem = value; }
        }

        #endregion

        /// <summary>
        /// Reading this list creates the exemptions delegate if it does not exist yet.
        /// </summary>
        public IList<IWagesExemptPayrollCategoryRef> ExemptPayrollCategories
        {
            get { return ExemptionsDelegate.Exemptions; }
        }

        /// <summary>
        /// Builds the copy through the protected copy constructor, so the clone gets a new
        /// exemptions delegate rather than the source's.
        /// </summary>
        public ISAPIWagesPayrollCategory Clone()
        {
            return new WagesPayrollCategory(this);
        }

        /// <summary>
        /// Base preparation runs before the exemptions are prepared.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            ExemptionsDelegate.PrepareForInsert();
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // Base entities come first, followed by the exemption entities.
            return base.GetListForAttach().Concat(ExemptionsDelegate.GetListForAttach());
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // The exemption change list is the one the base list is merged into; the update method
            // below uses the same order.
            return ExemptionsDelegate.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            ExemptionsDelegate.PrepareForUpdate();
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return ExemptionsDelegate.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
        }

        protected void Copy(WagesPayrollCategory other)
        {
            base.Copy(other);

            _isExcludedFromSuperGuarantee = other._isExcludedFromSuperGuarantee;
            // If the source never created its delegate, the copy leaves its own null and creates a
            // fresh one on first use. Re-parenting makes the cloned exemptions refer to the copy
            // rather than to the source.
            if (other.exemptionsDelegate != null)
            {
                exemptionsDelegate = other.exemptionsDelegate.Clone();
                exemptionsDelegate.SetParentPayrollCategory(this);
            }            
        }
        /// <summary>
        /// Writes the backing fields directly, so no notifications, no decimal range check and no
        /// forced change detection take place. A dynamic value that cannot be converted, such as a
        /// null PayRate going into the int field, fails at run time with a binder exception.
        /// </summary>
        internal static ISAPIWagesPayrollCategory CreateFromDynamic(dynamic category)
        {
            var pcat = new WagesPayrollCategory();
            PayrollCategory.CreateFromDynamic(pcat, category);
            pcat._PayRateMultiplier = category.PayRateMultiplier;
            pcat._FixedHourlyPayRate = category.FixedHourlyPayRate;
            pcat._PayRate = category.PayRate;
            pcat._AutoAdjustBase = category.AutoAdjustBase;
            pcat._WageType = category.WageType;
            pcat._BackFillYear = category.BackFillYear;
            return pcat;
        }
    }
}
