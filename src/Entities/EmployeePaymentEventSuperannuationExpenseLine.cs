/*
 * Represents the superannuation expense line, discriminator 9, which adds a payroll category key,
 * an expense account key and a liability-paid flag to the financial line. Each mapped setter
 * checks for equality, raises changing and changed events and requests a rescan from the attached
 * change detector. Two private navigations, PayrollCategory and ExpenseAccount, copy the related
 * entity's RealId into their key fields when assigned and write 0 when cleared.
 * SuperannuationExpensePayrollCategoryId is an alias for the category key that
 * FacetPayrollCategoryId reports. GetExpenseAccountId returns the account key, and Clone and
 * DuplicateItem keep this kind through its own copy constructors.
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
    public class EmployeePaymentEventSuperannuationExpenseLine : EmployeePaymentEventFinancialLine, ISAPIEmployeePaymentEventSuperannuationExpenseLine, IEmployeePaymentEventSuperannuationExpenseLine
    {
        /// <summary>
        /// Discriminator for this kind, copied into _Type by the constructor.
        /// </summary>
        [NonSerialized]
        public static int EmployeePaymentEventSuperannuationExpenseLine_TypeId = 9;

        #region Private Class Variable Declarations
        /// <summary>
        /// Category key, written by PayrollCategoryId or by the PayrollCategory navigation setter.
        /// </summary>
        private Int32 _PayrollCategoryId;
        /// <summary>
        /// Account key, written by ExpenseAccountId or by the ExpenseAccount navigation setter.
        /// </summary>
        private Int32 _ExpenseAccountId;
        private Boolean _IsLiabilityPaid;
        #endregion Private Class Variable Declarations

        #region Non Standard Class Variable Declarations

        /// <summary>
        /// Neither navigation is serialized; only the two keys travel with a serialized line.
        /// </summary>
        [NonSerialized]
        private SuperannuationExpensePayrollCategory _PayrollCategory;

        [NonSerialized]
        private Account _ExpenseAccount;

        #endregion Non Standard Class Variable Declarations

        #region Constructors
        public EmployeePaymentEventSuperannuationExpenseLine()
        {
            this._PayrollCategory = null;
            this._ExpenseAccount = null;
            // Written to the field because the Type setter throws on any change. It replaces the
            // default of 10 set earlier by the base constructor.
            this._Type = EmployeePaymentEventSuperannuationExpenseLine_TypeId;
        }

        public EmployeePaymentEventSuperannuationExpenseLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // this() has already set discriminator 9. The change detector is still left for
            // SetServices.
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
                // Equal ids return early without events or a rescan.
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
        [Column("ExpenseAccountId")]
        public Int32 ExpenseAccountId
        {
            get
            {
                return this._ExpenseAccountId;
            }
            set
            {
                // Same early return as the category key, so reassigning the current account id is
                // silent.
                if (this._ExpenseAccountId != value)
                {
                    SendPropertyChanging();
                    this._ExpenseAccountId = value;
                    SendPropertyChanged("ExpenseAccountId");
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

        #region Public Exposed SuperannuationExpensePayrollCategory Navigational Properties

        /// <summary>
        /// Private, so callers work with the id. It stays mapped so the loader can fill it by the
        /// name passed to Load.
        /// </summary>
        [Mapped]
        private SuperannuationExpensePayrollCategory PayrollCategory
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
                    // The changed event fires before the key is updated, so its handlers still
                    // read the previous PayrollCategoryId.
                    SendPropertyChanged("PayrollCategory");
                    if (value != null)
                    {
                        // Copies RealId straight into the field: a category with RealId 15 gives
                        // key 15, and null gives 0. No PayrollCategoryId event is raised.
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
        /// Alias whose setter routes through PayrollCategoryId, so events carry that name.
        /// </summary>
        public int SuperannuationExpensePayrollCategoryId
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

        /// <summary>
        /// Private account navigation, loaded by the name "ExpenseAccount" when a loader is
        /// attached.
        /// </summary>
        [Mapped]
        private Account ExpenseAccount
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "ExpenseAccount");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(this._ExpenseAccount);
                }
                return this._ExpenseAccount;
            }
            set
            {
                if (!object.ReferenceEquals(this._ExpenseAccount, value))
                {
                    SendPropertyChanging();
                    this._ExpenseAccount = value;
                    // As with the category, the changed event comes before the key is updated.
                    SendPropertyChanged("ExpenseAccount");
                    if (value != null)
                    {
                        // An account with RealId 300 sets ExpenseAccountId to 300, and null sets
                        // 0. The field is written directly, so no ExpenseAccountId event fires.
                        this._ExpenseAccountId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._ExpenseAccountId = 0;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion Public Exposed SuperannuationExpensePayrollCategory Navigational Properties
        #region Exposed API Implementations
        /// <summary>
        /// Keeps RecordID and returns an expense line rather than a base line.
        /// </summary>
        public override ISAPIEmployeePaymentEventLineBase Clone()
        {
            return new EmployeePaymentEventSuperannuationExpenseLine(this);
        }
        #endregion Exposed API Implementations
        #region Duplication/Copy Constructors

        protected EmployeePaymentEventSuperannuationExpenseLine(EmployeePaymentEventSuperannuationExpenseLine other)
            : this(other, false)
        {
        }

        /// <summary>
        /// this() sets discriminator 9 before Duplicate or Copy brings in the source's values.
        /// </summary>
        protected EmployeePaymentEventSuperannuationExpenseLine(EmployeePaymentEventSuperannuationExpenseLine other, bool duplicateItem)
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
        /// Reads the category key through the alias.
        /// </summary>
        public override int FacetPayrollCategoryId
        {
            get { return SuperannuationExpensePayrollCategoryId; }
        }

        /// <summary>
        /// Category type for this kind, replacing the base default.
        /// </summary>
        public override PayrollCategoryType FacetPayrollCategoryType
        {
            get { return PayrollCategoryType.EmployeePaymentEventSuperannuationExpenseLine; }
        }

        /// <summary>
        /// Returns the stored account key, which is 0 when no account has been assigned.
        /// </summary>
        public override int GetExpenseAccountId()
        {
            return ExpenseAccountId;
        }
        #endregion Exposed API Implementations

        /// <summary>
        /// Builds the copy through the duplicate path, so the result keeps this kind.
        /// </summary>
        public override ISAPIEmployeePaymentEventLineBase DuplicateItem()
        {
            return new EmployeePaymentEventSuperannuationExpenseLine(this, true);
        }
    }
}
