/*
 * Represents the before-tax superannuation deduction line, discriminator 7, which adds a payroll
 * category key and a liability-paid flag to the financial line. Each setter checks for equality,
 * raises changing and changed events and asks for a rescan. The private PayrollCategory navigation
 * keeps the key in step when a category object is assigned.
 * SuperannuationDeductionBeforeTaxPayrollCategoryId and FacetPayrollCategoryId both read that same
 * key. Clone and DuplicateItem produce copies of this kind through its protected copy
 * constructors.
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
    public class EmployeePaymentEventSuperannuationDeductionBeforeTaxLine : EmployeePaymentEventFinancialLine, ISAPIEmployeePaymentEventSuperannuationDeductionBeforeTaxLine, IEmployeePaymentEventSuperannuationDeductionBeforeTaxLine
    {
        /// <summary>
        /// Discriminator for this kind, which the constructor copies into _Type.
        /// </summary>
        [NonSerialized]
        public static int EmployeePaymentEventSuperannuationDeductionBeforeTaxLine_TypeId = 7;

        #region Private Class Variable Declarations
        /// <summary>
        /// Category key, set either directly or by assigning the PayrollCategory navigation.
        /// </summary>
        private Int32 _PayrollCategoryId;
        private Boolean _IsLiabilityPaid;
        #endregion Private Class Variable Declarations

        #region Non Standard Class Variable Declarations

        /// <summary>
        /// Not serialized; a serialized line carries only the key.
        /// </summary>
        [NonSerialized]
        private SuperannuationDeductionBeforeTaxPayrollCategory _PayrollCategory;

        #endregion Non Standard Class Variable Declarations

        #region Constructors
        public EmployeePaymentEventSuperannuationDeductionBeforeTaxLine()
        {
            this._PayrollCategory = null;
            // Set on the field because the Type setter rejects any changed value. The base
            // constructor's default of 10 has already been written and is replaced here.
            this._Type = EmployeePaymentEventSuperannuationDeductionBeforeTaxLine_TypeId;
        }

        public EmployeePaymentEventSuperannuationDeductionBeforeTaxLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // Runs after this(), so the discriminator is already 7. The change detector still has
            // to come from SetServices.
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
                // Unchanged ids return without events or a rescan.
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

        #region Public Exposed SuperannuationDeductionBeforeTaxPayrollCategory Navigational Properties

        /// <summary>
        /// Kept private so outside code uses the id. It stays mapped so the loader can fill it by
        /// the name "PayrollCategory".
        /// </summary>
        [Mapped]
        private SuperannuationDeductionBeforeTaxPayrollCategory PayrollCategory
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
                    // The changed notification fires before the key is rewritten, so its handlers
                    // still see the old PayrollCategoryId.
                    SendPropertyChanged("PayrollCategory");
                    if (value != null)
                    {
                        // Takes the category's RealId: RealId 15 gives key 15, and a null category
                        // gives 0. The field is written directly, so no PayrollCategoryId event is
                        // raised.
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
        /// Kind-specific name for PayrollCategoryId. Writes go through that setter, so events are
        /// named PayrollCategoryId.
        /// </summary>
        public int SuperannuationDeductionBeforeTaxPayrollCategoryId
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
        #endregion Public Exposed SuperannuationDeductionBeforeTaxPayrollCategory Navigational Properties
        #region Exposed API Implementations
        /// <summary>
        /// Copy of this kind that keeps RecordID.
        /// </summary>
        public override ISAPIEmployeePaymentEventLineBase Clone()
        {
            return new EmployeePaymentEventSuperannuationDeductionBeforeTaxLine(this);
        }

        /// <summary>
        /// Copy of this kind built through the duplicate path of the copy constructor.
        /// </summary>
        public override ISAPIEmployeePaymentEventLineBase DuplicateItem()
        {
            return new EmployeePaymentEventSuperannuationDeductionBeforeTaxLine(this, true);
        }
        #endregion Exposed API Implementations
        #region Duplication/Copy Constructors

        protected EmployeePaymentEventSuperannuationDeductionBeforeTaxLine(EmployeePaymentEventSuperannuationDeductionBeforeTaxLine other)
            : this(other, false)
        {
        }

        /// <summary>
        /// this() sets discriminator 7 first, then either Duplicate or Copy fills in the source's
        /// values.
        /// </summary>
        protected EmployeePaymentEventSuperannuationDeductionBeforeTaxLine(EmployeePaymentEventSuperannuationDeductionBeforeTaxLine other, bool duplicateItem)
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
        /// Follows PayrollCategoryId through the alias.
        /// </summary>
        public override int FacetPayrollCategoryId
        {
            get { return SuperannuationDeductionBeforeTaxPayrollCategoryId; }
        }

        /// <summary>
        /// Category type reported for this kind in place of the base default.
        /// </summary>
        public override PayrollCategoryType FacetPayrollCategoryType
        {
            get { return PayrollCategoryType.EmployeePaymentEventSuperannuationDeductionBeforeTaxLine; }
        }

        #endregion Exposed API Implementations
    }
}
