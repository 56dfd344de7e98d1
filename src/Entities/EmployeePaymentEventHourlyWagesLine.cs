/*
 * Hourly wages payment line, tagged with type code 6 and derived from
 * EmployeePaymentEventFinancialAndHourlyLine. It adds a payroll category id, notes and an optional
 * entitlement payroll category id, plus two private navigation properties that load lazily and
 * write their ids when set. HourlyWagesPayrollCategoryId is an alias of PayrollCategoryId and
 * feeds FacetPayrollCategoryId, while the facet category type is fixed to Allowance. Clone and
 * DuplicateItem both go through the protected copy constructor, whose Copy copies the base first
 * and then the three fields declared here.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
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
    public class EmployeePaymentEventHourlyWagesLine : 
      EmployeePaymentEventFinancialAndHourlyLine,
      Services.API.PayrollAU.Entities.ISAPIEmployeePaymentEventHourlyWagesLine
    {
        /// <summary>
        /// Also written by the PayrollCategory setter, with the category's RealId or 0.
        /// </summary>
        private Int32 _PayrollCategoryId;

        private String _Notes;

        /// <summary>
        /// Null means no entitlement category; clearing that navigation resets it to null, whereas
        /// clearing PayrollCategory resets PayrollCategoryId to 0.
        /// </summary>
        private Int32? _EntitlementPayrollCategoryId;

        /// <summary>
        /// Navigations are not serialized, so after deserialization only the ids remain.
        /// </summary>
        [NonSerialized]
        private PayrollCategory _PayrollCategory;

        [NonSerialized]
        private PayrollCategory _EntitlementPayrollCategory;

        public EmployeePaymentEventHourlyWagesLine()
        {
            this._PayrollCategory = null;
            this._EntitlementPayrollCategory = null;
            // 6 is the same value as EmployeePaymentEventHourlyWagesLine_TypeId.
            _Type = 6;
        }

        public EmployeePaymentEventHourlyWagesLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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
        /// Metadata: Property Notes.
        /// </summary>
        [Mapped]
        [StringLength(255)]
        [Column("Notes")]
        public String Notes
        {
            get
            {
                return this._Notes;
            }

            set
            {
                // String inequality compares text, so assigning equal text is skipped, while null
                // and an empty string count as different; the 255 limit is declared by the
                // attribute only and the setter accepts any length.
                if (this._Notes != value)
                {
                    this.SendPropertyChanging();
                    this._Notes = value;
                    this.SendPropertyChanged("Notes");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Metadata: Property EntitlementPayrollCategoryId.
        /// </summary>
        [Mapped]
        [Column("EntitlementPayrollCategoryId")]
        public Int32? EntitlementPayrollCategoryId
        {
            get
            {
                return this._EntitlementPayrollCategoryId;
            }

            set
            {
                if (this._EntitlementPayrollCategoryId != value)
                {
                    this.SendPropertyChanging();
                    this._EntitlementPayrollCategoryId = value;
                    this.SendPropertyChanged("EntitlementPayrollCategoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Metadata: Relationship 1:m PayrollCategory -> EmployeePaymentEventHourlyWagesLine.
        /// </summary>
        [Mapped]
        private PayrollCategory PayrollCategory
        {
            get
            {
                if (this._LazyLoader != null)
                {
                    // The property name string must match exactly for the loader to resolve this
                    // navigation.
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
                    // Unlike the allocation entity's navigations, no inverse collection is
                    // maintained here.
                    this.SendPropertyChanging();
                    
                    this._PayrollCategory = value;
                    // PropertyChanged is raised before the id field is updated, so a handler
                    // reading PayrollCategoryId at that moment still sees the old id.
                    this.SendPropertyChanged("PayrollCategory");

                    if(value != null)
                    {
                        // The id is written straight to the field, so no PropertyChanged is raised
                        // for PayrollCategoryId.
                        this._PayrollCategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._PayrollCategoryId = default(int);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Metadata: Relationship 1:m PayrollCategory -> EmployeePaymentEventHourlyWagesLine.
        /// </summary>
        [Mapped]
        private PayrollCategory EntitlementPayrollCategory
        {
            get
            {
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "EntitlementPayrollCategory");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke(this._EntitlementPayrollCategory);
                }
                return this._EntitlementPayrollCategory;
            }

            set
            {
                if (this._EntitlementPayrollCategory != value)
                {
                    this.SendPropertyChanging();
                    
                    this._EntitlementPayrollCategory = value;
                    this.SendPropertyChanged("EntitlementPayrollCategory");

                    if (value != null)
                    {
                        this._EntitlementPayrollCategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // default(int?) is null, so a cleared entitlement leaves no id rather than
                        // 0.
                        this._EntitlementPayrollCategoryId = default(int?);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// Reads and writes pass through PayrollCategoryId, so setting the alias raises events
        /// under the name "PayrollCategoryId".
        /// </summary>
        [Core.MapPropertyFrom("PayrollCategoryId")]
        public int HourlyWagesPayrollCategoryId { get { return this.PayrollCategoryId; } set { this.PayrollCategoryId = value; } }

        public override Services.API.PayrollAU.Entities.ISAPIEmployeePaymentEventLineBase Clone()
        {
            // Clone takes the Copy path; DuplicateItem below takes the Duplicate path.
            return new EmployeePaymentEventHourlyWagesLine(this);
        }

        protected EmployeePaymentEventHourlyWagesLine(EmployeePaymentEventHourlyWagesLine other)
          : this(other, false)
        {
        }
        protected EmployeePaymentEventHourlyWagesLine(EmployeePaymentEventHourlyWagesLine other, bool duplicate)
          : this()
        {
            if (duplicate)
            {
                // This class declares only Copy, so Duplicate here resolves to the inherited
                // method.
                this.Duplicate(other);
            }
            else
            {
                this.Copy(other);
            }
        }
        /// <summary>
        /// Copy runs the base copy, then copies PayrollCategoryId, Notes and EntitlementPayrollCategoryId.
        /// </summary>
        protected new void Copy(EmployeePaymentEventHourlyWagesLine other)
        {
            // The base fields are copied first; the fields below are then written directly, so the
            // copy raises no events, and navigation objects are not copied, leaving the copy with
            // ids only.
            base.Copy(other);
            this._PayrollCategoryId = other._PayrollCategoryId;
            this._Notes = other._Notes;
            this._EntitlementPayrollCategoryId = other._EntitlementPayrollCategoryId;
        }

        public override Services.API.PayrollAU.Entities.ISAPIEmployeePaymentEventLineBase DuplicateItem()
        {
            // Passing true selects the Duplicate path of the copy constructor.
            return new EmployeePaymentEventHourlyWagesLine(this, true);
        }
        /// <summary>
        /// Static and public, so it is shared by all instances; it matches the code set in the
        /// constructor.
        /// </summary>
        [NonSerialized]
        public static Int32 EmployeePaymentEventHourlyWagesLine_TypeId = 6;

        public override int FacetPayrollCategoryId
        {
            // Reads through the alias, which is the same value as PayrollCategoryId.
            get { return this.HourlyWagesPayrollCategoryId; }
        }

        public override PayrollCategoryType FacetPayrollCategoryType
        {
            // Fixed for this line type whatever category the id points to.
            get { return PayrollCategoryType.Allowance; }
        }
    }
}
