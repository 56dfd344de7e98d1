using System;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Enums;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Entitlement line of an employee's payroll setup; it derives straight from the line base, so
    /// unlike deduction and expense lines it has no job.
    /// </summary>
    [Serializable()]
    public class EmployeePayrollDetailsEntitlementLine : EmployeePayrollDetailsLineBase, ISAPIEmployeePayrollDetailsEntitlementLine
    {
        /// <summary>
        /// For EmployeePayrollDetailsEntitlementLine type
        /// </summary>
        [NonSerialized()]
        public static int EmployeePayrollDetailsEntitlementLine_TypeId = 5;

        /// <summary>
        /// Only the id is serialized; the category object is marked not serialized.
        /// </summary>
        private int _PayrollCategoryId;
        [NonSerialized()]
        private EntitlementPayrollCategory _EntitlementPayrollCategory;

        public EmployeePayrollDetailsEntitlementLine()
          : base()
        {
            _EntitlementPayrollCategory = null;
            _Type = (int)PayrollDetailsLineTypes.Entitlement;
        }

        /// <summary>
        /// Keeps the lazy loader and load invoker so the private category navigation can load on
        /// first access.
        /// </summary>
        public EmployeePayrollDetailsEntitlementLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
          : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Property for PayrollCategoryId
        /// </summary>
        /// <returns>int</returns>
        [Mapped(idColumn: true)]
        [System.ComponentModel.DataAnnotations.Schema.Column("PayrollCategoryId")]
        public int PayrollCategoryId
        {
            get
            {
                return _PayrollCategoryId;
            }

            set
            {
                // Events and change detection run only when the id really changes.
                if (_PayrollCategoryId != value)
                {
                    SendPropertyChanging();

                    _PayrollCategoryId = value;

                    SendPropertyChanged("PayrollCategoryId");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Related EntitlementPayrollCategory Entity
        /// </summary>
        /// <returns>EntitlementPayrollCategory</returns>
        [Mapped(NavigationProperty = true)]
        private EntitlementPayrollCategory EntitlementPayrollCategory
        {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "EntitlementPayrollCategory");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_EntitlementPayrollCategory);
                
                return _EntitlementPayrollCategory;
            }
            set
            {
                // Reference comparison, so a different instance with equal data still counts as a
                // change.
                if (!ReferenceEquals(_EntitlementPayrollCategory, value))
                {
                    this.SendPropertyChanging();

                    _EntitlementPayrollCategory = value;

                    // Changed is raised before the id is synced, so a handler reading
                    // PayrollCategoryId still sees the old id.
                    SendPropertyChanged("EntitlementPayrollCategory");

                    if (value != null)
                    {
                        _PayrollCategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _PayrollCategoryId = default(int);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Copy Constructor 
        /// </summary>
        /// <param name="source">
        /// The <see cref="EmployeePayrollDetailsEntitlementLine"/> to copy
        /// </param>
        protected EmployeePayrollDetailsEntitlementLine(EmployeePayrollDetailsEntitlementLine source)
          : this()
        {
            this.Copy(source);
        }

        /// <summary>
        /// Make this instance a copy of another instance
        /// </summary> 
        /// <param name="other">
        /// The <see cref="EmployeePayrollDetailsEntitlementLine"/> where this instance is copied from
        /// </param>
        protected void Copy(EmployeePayrollDetailsEntitlementLine other)
        {
            // Copies through the alias, so only the category id is copied and the related category
            // is not.
            this.EntitlementPayrollCategoryId = other.EntitlementPayrollCategoryId;
            base.Copy(other);
        }

        /// <summary>
        /// Creates a sparse copy of this instance
        /// We use this cloned version when updating this because
        /// EF will only send updates for the properties we change versus the entire object.
        /// https://stackoverflow.com/questions/12749419/dbcontext-findasync-strange-query-sqlserver
        /// </summary>
        /// <returns>
        /// A copy of this instance
        /// </returns>
        public override ISAPIEmployeePayrollDetailsLineBase Clone()
        {
            return new EmployeePayrollDetailsEntitlementLine(this);
        }

        /// <summary>
        /// Alias of PayrollCategoryId under the entitlement-specific name; both read and write the
        /// same field.
        /// </summary>
        [MapPropertyFrom(nameof(PayrollCategoryId))]
        public int EntitlementPayrollCategoryId { get => PayrollCategoryId; set => PayrollCategoryId = value; }
    }
}
