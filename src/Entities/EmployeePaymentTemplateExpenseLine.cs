/*
 * Defines the expense line of a payment template: a financial line whose type code is 5, extended
 * with two foreign keys, one to a payroll category and one to an expense account. Each key has a
 * private navigation that lazy-loads and rewrites the key when assigned. Cloning runs through a
 * protected copy constructor and Copy, which writes the keys through their public setters.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Defines the EmployeePaymentTemplateExpenseLine entity.
    /// </summary>
    [Serializable]
    public class EmployeePaymentTemplateExpenseLine : EmployeePaymentTemplateFinancialLine, ISAPIEmployeePaymentTemplateExpenseLine
    {
        /// <summary>
        /// Mirrors the _Type value that the parameterless constructor sets.
        /// </summary>
        [NonSerialized]
        public static int EmployeePaymentTemplateExpenseLine_TypeId = 5;
        private int _PayrollCategoryId;
        private int _ExpenseAccountId;
        [NonSerialized]
        private Account _ExpenseAccount;
        [NonSerialized]
        private PayrollCategory _PayrollCategory;
        /// <summary>
        /// Both navigation fields start empty; both key fields keep their default of 0 until set.
        /// </summary>
        public EmployeePaymentTemplateExpenseLine()
        {
            _ExpenseAccount = null;
            _PayrollCategory = null;
            this._Type = 5;
        }
        /// <summary>
        /// Stores the lazy loader and the load invoker after this() has set the type code to 5.
        /// </summary>
        public EmployeePaymentTemplateExpenseLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        #region Persisted properties

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("PayrollCategoryId")]
        public System.Int32 PayrollCategoryId
        {
            get
            {
                return this._PayrollCategoryId;
            }
            set
            {
                // Equal values are skipped, so no events are raised and no change detection is
                // requested.
                if (this._PayrollCategoryId != value)
                {
                    this.SendPropertyChanging();
                    this._PayrollCategoryId = value;
                    this.SendPropertyChanged("PayrollCategoryId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// Foreign key to the expense account. A direct write here leaves the ExpenseAccount
        /// navigation field unchanged.
        /// </summary>
        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("ExpenseAccountId")]
        public System.Int32 ExpenseAccountId
        {
            get
            {
                return this._ExpenseAccountId;
            }
            set
            {
                if (this._ExpenseAccountId != value)
                {
                    this.SendPropertyChanging();
                    this._ExpenseAccountId = value;
                    this.SendPropertyChanged("ExpenseAccountId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region Navigator properties

        /// <summary>
        /// Private navigation. Its setter raises PropertyChanged for ExpenseAccount and only then
        /// writes _ExpenseAccountId, so handlers of that event still see the old id, and no
        /// ExpenseAccountId event is raised. Assigning null sets the id to 0.
        /// </summary>
        [MappedAttribute]
        private Account ExpenseAccount
        {
            get
            {

                // Each read asks the lazy loader for ExpenseAccount and hands the field's current
                // value to the load invoker; without services it returns the field only.
                if (_LazyLoader != null) _LazyLoader.Load(this, "ExpenseAccount");
                if (_LoadInvoker != null) _LoadInvoker.Invoke(this._ExpenseAccount);
                return this._ExpenseAccount;
            }
            set
            {
                if (this._ExpenseAccount != value)
                {
                    this.SendPropertyChanging();
                    this._ExpenseAccount = value;
                    this.SendPropertyChanged("ExpenseAccount");
                    if (value != null)
                        this._ExpenseAccountId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    else
                        this._ExpenseAccountId = 0;
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// Uses the same pattern as ExpenseAccount, for PayrollCategory and _PayrollCategoryId: the
        /// event comes first and the id is written silently afterwards, with null mapping to 0.
        /// </summary>
        [MappedAttribute]
        private PayrollCategory PayrollCategory
        {
            get
            {

                if (_LazyLoader != null) _LazyLoader.Load(this, "PayrollCategory");
                if (_LoadInvoker != null) _LoadInvoker.Invoke(this._PayrollCategory);
                return this._PayrollCategory;
            }
            set
            {
                if (this._PayrollCategory != value)
                {
                    this.SendPropertyChanging();
                    this._PayrollCategory = value;
                    this.SendPropertyChanged("PayrollCategory");
                    if (value != null)
                        this._PayrollCategoryId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    else
                        this._PayrollCategoryId = 0;
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region IEmployeePaymentTemplateExpenseLine Members

        // Backwards compatibility
        [MapPropertyFrom("PayrollCategoryId")]
        public int ExpensePayrollCategoryId
        {
            // Forwards to PayrollCategoryId, so writes through this alias raise PayrollCategoryId
            // events and share its column.
            get { return PayrollCategoryId; }
            set { PayrollCategoryId = value; }
        }

        #endregion

        public override ISAPIEmployeePaymentTemplateLineBase Clone()
        {
            return new EmployeePaymentTemplateExpenseLine(this);
        }
        /// <summary>
        /// Does not chain to this(), so this class's type-setting constructor does not run here;
        /// state comes from Copy.
        /// </summary>
        protected EmployeePaymentTemplateExpenseLine(EmployeePaymentTemplateExpenseLine other)
        {
            Copy(other);
        }
        /// <summary>
        /// Copies the financial-line state first. The two keys then go through their public
        /// setters, so in the copy each non-zero key raises PropertyChanging and PropertyChanged
        /// and requests change detection. The navigation fields are not copied and stay null.
        /// </summary>
        protected void Copy(EmployeePaymentTemplateExpenseLine other)
        {
            base.Copy(other);
            this.PayrollCategoryId = other.PayrollCategoryId;
            this.ExpenseAccountId = other.ExpenseAccountId;
        }
    }
}
