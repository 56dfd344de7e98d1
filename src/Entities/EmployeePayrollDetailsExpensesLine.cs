/*
 * Models a payroll detail line of the expense kind, adding a payroll category id and a navigation
 * to an ExpensePayrollCategory on top of the financial line's job link. The navigation setter
 * keeps both ends in step: it moves the line between categories'
 * EmployeePayrollDetailsExpensesLine collections and copies the new category's RealId into the id.
 * Setting the id on its own does not touch the navigation. Each effective change notifies
 * listeners and forces change detection, and Clone produces a new line through the copy
 * constructor.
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
    public class EmployeePayrollDetailsExpensesLine : EmployeePayrollDetailsFinancialLine, ISAPIEmployeePayrollDetailsExpenseLine
    {
        /// <summary>
        /// For EmployeePayrollDetailsExpensesLine type
        /// </summary>
        [NonSerialized()]
        public static int EmployeePayrollDetailsExpensesLine_TypeId = 7;

        private int _PayrollCategoryId;
        private ExpensePayrollCategory _ExpensesPayrollCategory;

        public EmployeePayrollDetailsExpensesLine()
          : base()
        {
            _ExpensesPayrollCategory = null;
            // Replaces the _Type that EmployeePayrollDetailsFinancialLine's constructor set, since
            // base() has already run.
            _Type = (int)PayrollDetailsLineTypes.Expensing;
        }

        public EmployeePayrollDetailsExpensesLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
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
                // An unchanged id skips the events and change detection entirely.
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
        /// Related ExpensePayrollCategory Entity
        /// </summary>
        /// <returns>ExpensePayrollCategory</returns>
        [Mapped(NavigationProperty = true)]
        public ExpensePayrollCategory ExpensesPayrollCategory
        {
            get
            {
                // The navigation name given to EF Core must equal the property name, including the
                // plural "Expenses".
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "ExpensesPayrollCategory");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_ExpensesPayrollCategory);

                return _ExpensesPayrollCategory;
            }

            set
            {
                if (_ExpensesPayrollCategory != value)
                {
                    var previousParent = _ExpensesPayrollCategory;

                    SendPropertyChanging();

                    if (previousParent != null)
                    {
                        // The field is cleared before removing the line from the old category, so
                        // a re-entrant call from that collection would hit the inequality guard
                        // and stop.
                        _ExpensesPayrollCategory = null;
                        previousParent.EmployeePayrollDetailsExpensesLine.Remove(this);
                    }

                    _ExpensesPayrollCategory = value;

                    if (value != null)
                    {
                        // Attaching happens after the field is set. The foreign key then takes the
                        // category's RealId, or 0 in the else branch when the category is cleared.
                        value.EmployeePayrollDetailsExpensesLine.Add(this);
                        _PayrollCategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _PayrollCategoryId = default(int);
                    }

                    SendPropertyChanged("ExpensesPayrollCategory");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Copy Constructor 
        /// </summary>
        /// <param name="source">
        /// The <see cref="EmployeePayrollDetailsExpensesLine"/> to copy
        /// </param>
        protected EmployeePayrollDetailsExpensesLine(EmployeePayrollDetailsExpensesLine source)
          : this()
        {
            // Runs after this(), so the new line starts with no category object and receives only
            // the values copied in Copy.
            this.Copy(source);
        }

        /// <summary>
        /// Make this instance a copy of another instance
        /// </summary> 
        /// <param name="other">
        /// The <see cref="EmployeePayrollDetailsExpensesLine"/> where this instance is copied from
        /// </param>
        protected void Copy(EmployeePayrollDetailsExpensesLine other)
        {
            // Copies the category id through the alias first, then hands off to the financial
            // line's Copy for JobId and the remaining fields.
            this.ExpensePayrollCategoryId = other.ExpensePayrollCategoryId;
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
            return new EmployeePayrollDetailsExpensesLine(this);
        }

        /// <summary>
        /// This alias has no "s", unlike ExpensesPayrollCategory. It forwards to PayrollCategoryId,
        /// so its change events appear under that name.
        /// </summary>
        [MapPropertyFrom(nameof(PayrollCategoryId))]
        public int ExpensePayrollCategoryId { get => PayrollCategoryId; set => PayrollCategoryId = value; }
    }
}
