/*
 * Serves as the shared base for the financial kinds of payroll detail line, adding an optional
 * link to a Job. JobId and the Job navigation are kept in step from the navigation side. Assigning
 * a Job moves the line between jobs' EmployeePayrollDetailsLine collections and sets JobId from
 * the job's RealId, while clearing it sets JobId to null. Copy is the middle of the copy chain:
 * derived Copy overloads copy their own id and call this one, which copies JobId and then calls
 * the line base.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable()]
    public class EmployeePayrollDetailsFinancialLine : EmployeePayrollDetailsLineBase, ISAPIEmployeePayrollDetailsFinancialLine
    {
        /// <summary>
        /// For EmployeePayrollDetailsFinancialLine type
        /// </summary>
        [NonSerialized()]
	    public static IEnumerable<int> EmployeePayrollDetailsFinancialLine_TypeIds = new List<int> {
                                                                       1, 2, 3, 4, 7, 8, 9, 10, 11, 12, 13, 14, 16, 17
                                                                     };

        private int? _JobId;
        private Job _Job;

        public EmployeePayrollDetailsFinancialLine()
          : base()
        {
            _Job = null;
            // Derived constructors run after this one and replace 16 with their own line type.
            _Type = 16;
        }

        public EmployeePayrollDetailsFinancialLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
          : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Property for JobId
        /// </summary>
        /// <returns>Nullable int</returns>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("JobId")]
        public int? JobId
        {
            get
            {
                return _JobId;
            }

            set
            {
                // Nullable comparison: null to null is no change, while null to a value is a
                // change.
                if (_JobId != value)
                {
                    SendPropertyChanging();

                    _JobId = value;

                    SendPropertyChanged("JobId");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Related Job Entity
        /// </summary>
        /// <returns>Job</returns>
        [Mapped(NavigationProperty = true)]
        public Job Job
        {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "Job");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_Job);
                
                        

                return _Job;
            }

            set
            {
                if (_Job != value)
                {
                    var previousParent = _Job;

                    SendPropertyChanging();

                    if (previousParent != null)
                    {
                        // Cleared before Remove, as in the other navigation setters, so a call
                        // back from the job's collection finds no change.
                        _Job = null;
                        previousParent.EmployeePayrollDetailsLine.Remove(this);
                    }

                    _Job = value;

                    if (value != null)
                    {
                        value.EmployeePayrollDetailsLine.Add(this);
                        _JobId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Unlike the category ids in the derived lines, clearing the job leaves
                        // JobId null rather than 0.
                        _JobId = default(Nullable<int>);
                    }

                    SendPropertyChanged("Job");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Make this instance a copy of another instance
        /// </summary> 
        /// <param name="other">
        /// The <see cref="EmployeePayrollDetailsFinancialLine"/> where this instance is copied from
        /// </param>
        protected void Copy(EmployeePayrollDetailsFinancialLine other)
        {
            this.JobId = other.JobId;
            base.Copy(other);
        }
    }
}
