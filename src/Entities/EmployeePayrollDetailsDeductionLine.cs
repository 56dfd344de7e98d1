/*
 * Represents a payroll detail line of the deduction kind: it extends the financial line with a
 * payroll category id and a navigation to a DeductionPayrollCategory. The two are kept in step
 * only from the navigation side. Assigning the category moves the line between categories'
 * EmployeePayrollDetailsDeductionLine collections and copies the category's RealId into the id,
 * while assigning the id alone leaves the navigation untouched. Every effective change raises
 * changing and changed notifications, then forces change detection. Clone builds a fresh instance
 * through the copy constructor, which carries over the category id and the base line's fields but
 * not the loaded category object.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Enums;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable()]
    public class EmployeePayrollDetailsDeductionLine : EmployeePayrollDetailsFinancialLine, ISAPIEmployeePayrollDetailsDeductionLine
    {
        /// <summary>
        /// For EmployeePayrollDetailsDeductionLine type
        /// </summary>
        [NonSerialized()]
        public static int EmployeePayrollDetailsDeductionLine_TypeId = 3;

        /// <summary>
        /// Backing store for the foreign key. The navigation setter writes this field directly, so
        /// assigning a category does not raise a separate PayrollCategoryId notification.
        /// </summary>
        private int _PayrollCategoryId;
        private DeductionPayrollCategory _DeductionPayrollCategory;

        public EmployeePayrollDetailsDeductionLine()
          : base()
        {
            _DeductionPayrollCategory = null;
            // This runs after the base constructor, so _Type ends up as the deduction value even
            // though EmployeePayrollDetailsFinancialLine's constructor first sets it to 16.
            _Type = (int)PayrollDetailsLineTypes.Deduction;
        }

        /// <summary>
        /// Lazy-loading constructor; it chains to the default constructor first, so the type and
        /// navigation defaults are in place before the services are stored.
        /// </summary>
        public EmployeePayrollDetailsDeductionLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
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
                // Only a real change raises notifications and forces change detection; assigning
                // the same id does nothing.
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
        /// Related DeductionPayrollCategory Entity
        /// </summary>
        /// <returns>DeductionPayrollCategory</returns>
        [Mapped(NavigationProperty = true)]
        public DeductionPayrollCategory DeductionPayrollCategory
        {
            get
            {
                // EF Core's lazy loader loads the navigation by name, so this string has to stay
                // equal to the property name. The load invoker is then handed whatever the field
                // holds, which may still be null.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "DeductionPayrollCategory");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_DeductionPayrollCategory);

                return _DeductionPayrollCategory;
            }

            set
            {
                // Reference inequality guard. It also stops re-entry, because a call back into
                // this setter with the value already stored does nothing.
                if (_DeductionPayrollCategory != value)
                {
                    var previousParent = _DeductionPayrollCategory;

                    SendPropertyChanging();

                    if (previousParent != null)
                    {
                        // The field is cleared before Remove, so if the old category's collection
                        // calls back into this setter with null, the guard sees no change and
                        // returns.
                        _DeductionPayrollCategory = null;
                        previousParent.EmployeePayrollDetailsDeductionLine.Remove(this);
                    }

                    _DeductionPayrollCategory = value;

                    if (value != null)
                    {
                        // The line registers on the new category's collection only after the field
                        // holds that category, then the category's RealId is copied into the
                        // foreign key. Example: moving from category A to B removes the line from
                        // A's collection, adds it to B's and sets _PayrollCategoryId to B's
                        // RealId.
                        value.EmployeePayrollDetailsDeductionLine.Add(this);
                        _PayrollCategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Detaching sets the id to 0, because the key is a non-nullable int.
                        _PayrollCategoryId = default(int);
                    }

                    SendPropertyChanged("DeductionPayrollCategory");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Copy Constructor 
        /// </summary>
        /// <param name="source">
        /// The <see cref="EmployeePayrollDetailsDeductionLine"/> to copy
        /// </param>
        protected EmployeePayrollDetailsDeductionLine(EmployeePayrollDetailsDeductionLine source)
          : this()
        {
            // Copy runs after this(), so the clone starts with no category loaded and picks up
            // only the id and the base fields; no lazy loader or load invoker is passed along.
            this.Copy(source);
        }

        /// <summary>
        /// Make this instance a copy of another instance
        /// </summary> 
        /// <param name="other">
        /// The <see cref="EmployeePayrollDetailsDeductionLine"/> where this instance is copied from
        /// </param>
        protected void Copy(EmployeePayrollDetailsDeductionLine other)
        {
            // Writes through the alias and therefore through PayrollCategoryId's setter, before
            // the base class copies the financial line's fields.
            this.DeductionPayrollCategoryId = other.DeductionPayrollCategoryId;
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
            return new EmployeePayrollDetailsDeductionLine(this);
        }

        /// <summary>
        /// Alias of PayrollCategoryId. Reading or writing it goes straight to that property, so
        /// change events report "PayrollCategoryId".
        /// </summary>
        [MapPropertyFrom(nameof(PayrollCategoryId))]
        public int DeductionPayrollCategoryId { get => PayrollCategoryId; set => PayrollCategoryId = value; }
    }
}
