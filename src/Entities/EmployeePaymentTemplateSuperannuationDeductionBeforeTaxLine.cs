/*
 * Represents a payment template line of type 7 whose payroll category is a
 * SuperannuationDeductionBeforeTaxPayrollCategory. It is stored through the base class's
 * discriminator column. The category id has a change-tracked setter, and the private navigation
 * property keeps that id in step with the category's RealId. A second id property, named for the
 * category type, forwards to the same id, and cloning goes through the copy constructor.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// A SuperannuationDeductionBeforeTaxPayrollCategory based payment template line for deductions that are paid before
    /// tax is withheld.
    /// </summary>
    [Serializable]
    public class EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine : EmployeePaymentTemplateFinancialLine, IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine, ISAPIEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine
    {
        private int _PayrollCategoryId;

        [NonSerialized]
        private SuperannuationDeductionBeforeTaxPayrollCategory _PayrollCategory;

        /// <summary>
        /// Creates an instance.
        /// </summary>
		public EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine() : this(null, null)
		{
            _PayrollCategory = null;
            // The value must equal the row's Type column, because the inherited Type setter throws
            // HUX10010 for any other value.
            _Type = 7;
        }

		/// <summary>
        /// Creates an instance of the instance.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader service.</param>
        /// <param name="loadInvoker">The load invoker</param>
		/// <exclude />
		public EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
		{
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
			_PayrollCategory = null;
            _Type = 7;
        }

		/// <exclude />
		[Mapped]
		[Column("PayrollCategoryId")]
		public int PayrollCategoryId
		{
			get { return _PayrollCategoryId; }
			set
			{
				if(_PayrollCategoryId == value)
				{
					return;
				}

				SendPropertyChanging();
				_PayrollCategoryId = value;
				SendPropertyChanged("PayrollCategoryId");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
        
		/// <exclude />
		[Mapped]
		private SuperannuationDeductionBeforeTaxPayrollCategory PayrollCategory
		{
			get
			{
				_LazyLoader?.Load(this, "PayrollCategory");
				_LoadInvoker?.Invoke(_PayrollCategory);
				return _PayrollCategory;
			}
			set
			{
				if(ReferenceEquals(_PayrollCategory, value))
				{
					return;
				}

				SendPropertyChanging();
				_PayrollCategory = value;
                // PropertyChanged for the category is raised before the id is synchronised, and
                // the id change itself raises no event.
                SendPropertyChanged("PayrollCategory");

				if(value != null)
				{
                    // Setting a null category resets the id to 0, as does a category whose
                    // RecordID is not yet set.
                    _PayrollCategoryId = ((IEntityServices)value).RealId;
				}
				else
				{
					_PayrollCategoryId = 0;
				}

				((IEntityServices)this).ForceDetectChanges();
			}
		}

        /// <summary>
        /// Gets or sets the SuperannuationDeductionBeforeTaxPayrollCategoryId (aliased to PayrollCategoryId).
        /// </summary>
        public int SuperannuationDeductionBeforeTaxPayrollCategoryId
        {
            get { return PayrollCategoryId; }
            // Goes through the PayrollCategoryId setter, so the change events carry the name
            // "PayrollCategoryId" rather than this property's name.
            set { PayrollCategoryId = value; }
        }

        /// <summary>
        /// Clones the current object.
        /// </summary>
        /// <returns></returns>
        public override ISAPIEmployeePaymentTemplateLineBase Clone()
        {
            return new EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine(this);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine(EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine other)
            : this()
        {
            // Uses the inherited Copy after this() has set Type 7 and left the services null.
            Copy(other);
        }

        /// <summary>
        /// The instance type identifier.
        /// </summary>
        [NonSerialized]
        public static int EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine_TypeId = 7;
    }
}
