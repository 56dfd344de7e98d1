/*
 * Defines the entitlement line of a payment template: an hourly line whose type code is 4,
 * extended with a payroll-category foreign key. A private PayrollCategory navigation lazy-loads
 * and keeps that key in step, an alias property exposes the key under another name, and cloning
 * runs through a protected copy constructor and Copy.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.Core;

using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Defines the EmployeePaymentTemplateEntitlementLine entity.
    /// </summary>
    [Serializable]
    public class EmployeePaymentTemplateEntitlementLine : EmployeePaymentTemplateHourlyLine, ISAPIEmployeePaymentTemplateEntitlementLine
    {
        /// <summary>
        /// Mirrors the _Type value that the parameterless constructor sets.
        /// </summary>
        [NonSerialized]
        public static int EmployeePaymentTemplateEntitlementLine_TypeId = 4;
        private int _PayrollCategoryId;
        [NonSerialized]
        private PayrollCategory _PayrollCategory;
        public EmployeePaymentTemplateEntitlementLine()
        {
            _PayrollCategory = null;
            this._Type = 4;
        }
        /// <summary>
        /// Stores the lazy loader and the load invoker after this() has set the type code to 4.
        /// </summary>
        public EmployeePaymentTemplateEntitlementLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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
                // An unchanged value is ignored, so assigning the same id raises nothing and
                // requests no change detection.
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
        /// Private navigation. The setter writes _PayrollCategoryId only after raising
        /// PropertyChanged for PayrollCategory, so handlers see the old id, and no event is raised
        /// for the id. Assigning null sets the id to 0. Unlike the allocation entity, no collection
        /// on the category side is updated.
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

        #region IEmployeePaymentTemplateEntitlementLine Members

        // Backwards compatibility
        [MapPropertyFrom("PayrollCategoryId")]
        public int EntitlementPayrollCategoryId
        {
            // Forwards to PayrollCategoryId, so this alias and the key share one field, one column
            // and one set of change events.
            get { return PayrollCategoryId; }
            set { PayrollCategoryId = value; }
        }

        #endregion

        public override ISAPIEmployeePaymentTemplateLineBase Clone()
        {
            return new EmployeePaymentTemplateEntitlementLine(this);
        }
        /// <summary>
        /// Does not chain to this(), so _Type is not set by this class's constructor here; the
        /// copied values come from Copy.
        /// </summary>
        protected EmployeePaymentTemplateEntitlementLine(EmployeePaymentTemplateEntitlementLine other)
        {
            Copy(other);
        }
        /// <summary>
        /// Runs the hourly base Copy and then assigns the key field directly, so the copy raises no
        /// change events. The PayrollCategory navigation field is not copied and stays null.
        /// </summary>
        protected void Copy(EmployeePaymentTemplateEntitlementLine other)
        {
            base.Copy(other);
            this._PayrollCategoryId = other._PayrollCategoryId;
        }
    }
}
