/*
 * Basic payment line, tagged with type code 1 and derived from EmployeePaymentEventFinancialLine.
 * It adds a payroll category id and a private, lazily loaded PayrollCategory navigation whose
 * setter also writes that id. Clone and DuplicateItem build through the protected copy
 * constructor, Copy runs the base copy and then sets the id, and the facet members report that id
 * with a fixed Allowance type.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Metadata: Entity .
    /// </summary>
    /// <remarks>
    /// TransientToDB:Yes
    /// </remarks>
    [Serializable]
    public class EmployeePaymentEventLine :
		EmployeePaymentEventFinancialLine,
        ISAPIEmployeePaymentEventLine
    {
        /// <summary>
        /// Also written by the PayrollCategory setter, with the category's RealId or 0.
        /// </summary>
        private Int32 _PayrollCategoryId;

        /// <summary>
        /// Not serialized, so after deserialization only PayrollCategoryId remains.
        /// </summary>
        [NonSerialized]
        private PayrollCategory _PayrollCategory;

        public EmployeePaymentEventLine()
        {
            this._PayrollCategory = null;
            // 1 is the same value as EmployeePaymentEventLine_TypeId.
            _Type = 1;
        }

        public EmployeePaymentEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Metadata: Property PayrollCategoryId.
        /// </summary>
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
                if (this._PayrollCategoryId != value)
                {
                    this.SendPropertyChanging();
                    this._PayrollCategoryId = value;
                    this.SendPropertyChanged("PayrollCategoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Metadata: Relationship 1:m PayrollCategory -> EmployeePaymentEventLine.
        /// </summary>
        [Mapped]
        private PayrollCategory PayrollCategory
        {
            get
            {
                if (this._LazyLoader != null)
                {
                    // The name must match the property name for the loader to find the navigation.
                    this._LazyLoader.Load(this, "PayrollCategory");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke(this._PayrollCategory);
                }
                return this._PayrollCategory;
            }

            set
            {
                if (this._PayrollCategory != value)
                {
                    this.SendPropertyChanging();

                    this._PayrollCategory = value;
                    // Changed fires before the id is updated, so handlers still see the old
                    // PayrollCategoryId, and no inverse collection is maintained.
                    this.SendPropertyChanged("PayrollCategory");

                    if (value != null)
                    {
                        this._PayrollCategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the navigation resets the id to 0, not to null.
                        this._PayrollCategoryId = default(int);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        protected EmployeePaymentEventLine(EmployeePaymentEventLine source)
            : this(source, false)
        {
        }
        protected EmployeePaymentEventLine(EmployeePaymentEventLine source, bool duplicateItem)
            : this()
        {
            // true takes the Duplicate path, false the Copy declared below.
            if (duplicateItem)
            {
                this.Duplicate(source);
            }
            else
            {
                this.Copy(source);
            }
        }
        protected new void Copy(EmployeePaymentEventLine other)
        {
            base.Copy(other);
            // Goes through the setter, unlike the direct field writes in the hourly wages Copy, so
            // a source id of 0 is skipped as unchanged and a non-zero id raises events.
            this.PayrollCategoryId = other.PayrollCategoryId;
        }

        public override ISAPIEmployeePaymentEventLineBase Clone()
        {
            return new EmployeePaymentEventLine(this);
        }

        public override ISAPIEmployeePaymentEventLineBase DuplicateItem()
        {
            return new EmployeePaymentEventLine(this, true);
        }
        /// <summary>
        /// Static and shared by all instances; it matches the code set in the constructor.
        /// </summary>
        [NonSerialized]
        public static Int32 EmployeePaymentEventLine_TypeId = 1;

        public override int FacetPayrollCategoryId
        {
            // Reports the stored id as it is, even when no category has been loaded.
            get { return this.PayrollCategoryId; }
        }

        public override PayrollCategoryType FacetPayrollCategoryType
        {
            // Fixed for this line type whatever category the id points to.
            get { return PayrollCategoryType.Allowance; }
        }
    }
}
