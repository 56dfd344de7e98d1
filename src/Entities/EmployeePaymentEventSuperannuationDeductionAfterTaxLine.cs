/*
 * Represents the after-tax superannuation deduction line, discriminator 8, which adds a payroll
 * category key and a liability-paid flag to the financial line. Its setters follow the base
 * pattern: an equality check, changing and changed events, then a rescan request. A private
 * PayrollCategory navigation writes the key directly.
 * SuperannuationDeductionAfterTaxPayrollCategoryId exposes that key under a name specific to this
 * kind, and FacetPayrollCategoryId reports it. Clone and DuplicateItem return this kind through
 * its own copy constructors.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using VALNEVIK.Huxley.Utilities.Context;
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    [Serializable()]
    public class EmployeePaymentEventSuperannuationDeductionAfterTaxLine : EmployeePaymentEventFinancialLine, ISAPIEmployeePaymentEventSuperannuationDeductionAfterTaxLine, IEmployeePaymentEventSuperannuationDeductionAfterTaxLine
    {
        /// <summary>
        /// Discriminator for this kind, which the constructor writes into _Type.
        /// </summary>
        [NonSerialized]
        public static int EmployeePaymentEventSuperannuationDeductionAfterTaxLine_TypeId = 8;

        #region Private Class Variable Declarations
        /// <summary>
        /// Foreign key of the payroll category, written both by PayrollCategoryId and by the
        /// PayrollCategory setter.
        /// </summary>
        private Int32 _PayrollCategoryId;
        private Boolean _IsLiabilityPaid;
        #endregion Private Class Variable Declarations

        #region Non Standard Class Variable Declarations

        /// <summary>
        /// Not serialized, so only _PayrollCategoryId survives serialization.
        /// </summary>
        [NonSerialized]
        private SuperannuationDeductionAfterTaxPayrollCategory _PayrollCategory;

        #endregion Non Standard Class Variable Declarations

        #region Constructors
        public EmployeePaymentEventSuperannuationDeductionAfterTaxLine()
        {
            this._PayrollCategory = null;
            // Written to the field because the Type setter throws on any new value. It replaces
            // the default of 10 that the base constructor has already set.
            this._Type = EmployeePaymentEventSuperannuationDeductionAfterTaxLine_TypeId;
        }

        public EmployeePaymentEventSuperannuationDeductionAfterTaxLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // this() sets the discriminator first; the change detector is left for SetServices to
            // supply.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion Constructors

        #region Exposed Properties
        [Mapped]
        [Column("PayrollCategoryId")]
        public Int32 PayrollCategoryId
        {
            get
            {
                return this._PayrollCategoryId;
            }
            set
            {
                // Equal ids skip the events and the rescan.
                if (this._PayrollCategoryId != value)
                {
                    SendPropertyChanging();
                    this._PayrollCategoryId = value;
                    SendPropertyChanged("PayrollCategoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("IsLiabilityPaid")]
        public Boolean IsLiabilityPaid
        {
            get
            {
                return this._IsLiabilityPaid;
            }
            set
            {
                if (this._IsLiabilityPaid != value)
                {
                    SendPropertyChanging();
                    this._IsLiabilityPaid = value;
                    SendPropertyChanged("IsLiabilityPaid");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion Exposed Properties

        #region Public Exposed SuperannuationDeductionAfterTaxPayrollCategory Navigational Properties

        /// <summary>
        /// Private, so callers work with the id. It is still mapped, so the loader can fill it by
        /// the name passed to Load.
        /// </summary>
        [Mapped]
        private SuperannuationDeductionAfterTaxPayrollCategory PayrollCategory
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "PayrollCategory");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(this._PayrollCategory);
                }
                return this._PayrollCategory;
            }
            set
            {
                if (!object.ReferenceEquals(this._PayrollCategory, value))
                {
                    SendPropertyChanging();
                    this._PayrollCategory = value;
                    // The changed event is raised before the key is updated, so handlers of this
                    // notification still read the previous PayrollCategoryId.
                    SendPropertyChanged("PayrollCategory");
                    if (value != null)
                    {
                        // Copies the category's RealId directly: a category with RealId 15 gives
                        // key 15, and null gives 0. No PayrollCategoryId notification fires here.
                        this._PayrollCategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._PayrollCategoryId = 0;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Alias over PayrollCategoryId. Its setter goes through that property, so notifications
        /// carry the name PayrollCategoryId.
        /// </summary>
        public int SuperannuationDeductionAfterTaxPayrollCategoryId
        {
            get
            {
                return PayrollCategoryId;
            }

            set
            {
                PayrollCategoryId = value;
            }
        }
        #endregion Public Exposed SuperannuationDeductionAfterTaxPayrollCategory Navigational Properties
        #region Exposed API Implementations
        /// <summary>
        /// Keeps RecordID and returns this kind rather than a base line.
        /// </summary>
        public override ISAPIEmployeePaymentEventLineBase Clone()
        {
            return new EmployeePaymentEventSuperannuationDeductionAfterTaxLine(this);
        }

        /// <summary>
        /// Takes the duplicate path of the copy constructor, giving a copy of this kind.
        /// </summary>
        public override ISAPIEmployeePaymentEventLineBase DuplicateItem()
        {
            return new EmployeePaymentEventSuperannuationDeductionAfterTaxLine(this, true);
        }
        #endregion Exposed API Implementations
        #region Duplication/Copy Constructors

        protected EmployeePaymentEventSuperannuationDeductionAfterTaxLine(EmployeePaymentEventSuperannuationDeductionAfterTaxLine other)
            : this(other, false)
        {
        }

        /// <summary>
        /// this() sets the discriminator to 8 before the source's values are copied in.
        /// </summary>
        protected EmployeePaymentEventSuperannuationDeductionAfterTaxLine(EmployeePaymentEventSuperannuationDeductionAfterTaxLine other, bool duplicateItem)
            : this()
        {
            if (duplicateItem)
            {
                Duplicate(other);
            }
            else
            {
                Copy(other);
            }
        }

        #endregion Duplication/Copy Constructors

        #region Exposed API Implementations

        /// <summary>
        /// Reads through the alias, so it changes whenever PayrollCategoryId does.
        /// </summary>
        public override int FacetPayrollCategoryId
        {
            get { return SuperannuationDeductionAfterTaxPayrollCategoryId; }
        }

        /// <summary>
        /// Category type for this kind, replacing the base default.
        /// </summary>
        public override PayrollCategoryType FacetPayrollCategoryType
        {
            get { return PayrollCategoryType.EmployeePaymentEventSuperannuationDeductionAfterTaxLine; }
        }

        #endregion Exposed API Implementations
    }
}
