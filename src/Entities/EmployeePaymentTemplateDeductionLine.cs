/*
 * Defines the deduction line of a payment template: a financial line whose type code is 3,
 * extended with a payroll-category foreign key. A private PayrollCategory navigation lazy-loads
 * and keeps that key in step, an alias property exposes the key under another name, and cloning
 * runs through a protected copy constructor and Copy.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Defines the EmployeePaymentTemplateDeductionLine entity.
    /// </summary>
    [Serializable]
    public class EmployeePaymentTemplateDeductionLine : EmployeePaymentTemplateFinancialLine, ISAPIEmployeePaymentTemplateDeductionLine
    {
        /// <summary>
        /// Mirrors the _Type value that the parameterless constructor sets.
        /// </summary>
        [NonSerialized]
        public static int EmployeePaymentTemplateDeductionLine_TypeId = 3;
        private int _PayrollCategoryId;
        [NonSerialized]
        private PayrollCategory _PayrollCategory;
        public EmployeePaymentTemplateDeductionLine()
        {
            _PayrollCategory = null;
            this._Type = 3;
        }
        /// <summary>
        /// Stores the lazy loader and the load invoker after this() has set the type code.
        /// </summary>
        public EmployeePaymentTemplateDeductionLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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

        #endregion

        #region Navigator properties

        /// <summary>
        /// Private navigation. Its setter raises PropertyChanged before it updates
        /// _PayrollCategoryId, so a handler of that event still sees the old id, and no event is
        /// raised for the id itself. Assigning null sets the id to 0.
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

        #region IEmployeePaymentTemplateDeductionLine Members

        // Backwards compatibility
        [MapPropertyFrom("PayrollCategoryId")]
        public int DeductionPayrollCategoryId
        {
            // Forwards to PayrollCategoryId, so writes through this alias raise PayrollCategoryId
            // events and map to the same column.
            get { return PayrollCategoryId; }
            set { PayrollCategoryId = value; }
        }

        #endregion

        public override ISAPIEmployeePaymentTemplateLineBase Clone()
        {
            return new EmployeePaymentTemplateDeductionLine(this);
        }
        /// <summary>
        /// Does not chain to this(), so the constructor that sets _Type does not run here; the
        /// copy's state comes from Copy.
        /// </summary>
        protected EmployeePaymentTemplateDeductionLine(EmployeePaymentTemplateDeductionLine other)
        {
            Copy(other);
        }
        /// <summary>
        /// Copies the base line state first and then the key field directly, without change events.
        /// The PayrollCategory navigation field is not copied and stays null in the clone.
        /// </summary>
        protected void Copy(EmployeePaymentTemplateDeductionLine other)
        {
            base.Copy(other);
            _PayrollCategoryId = other._PayrollCategoryId;
        }
    }
}
