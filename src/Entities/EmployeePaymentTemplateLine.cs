using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// An employee payment template line based on a payroll category.
    /// </summary>
    [Serializable]
    public class EmployeePaymentTemplateLine : EmployeePaymentTemplateFinancialLine, ISAPIEmployeePaymentTemplateLine, IEmployeePaymentTemplateLine, ILoadable, ILoadExecutor
    {
        /// <summary>
        /// Stored separately from the navigation so the foreign key can be set without loading the
        /// PayrollCategory record.
        /// </summary>
        private int _PayrollCategoryId;

        [NonSerialized]
        private PayrollCategory _PayrollCategory;

        /// <summary>
        /// Creates a new EmployeePaymentTemplateLine instance.
        /// </summary>
        public EmployeePaymentTemplateLine() : this(null, null)
        {
        }

		/// <summary>
        /// Called from the constructor.
        /// </summary>
		private void OnCreated() 
		{
			// Subscribes this class's own handler; the base constructor is not chained here, so
			// this is where the handler is attached.
			PropertyChanged += OnPropertyChangedEvent;
		}

		/// <summary>
        /// Creates a new EmployeePaymentTemplateLine instance.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader service.</param>
        /// <param name="loadInvoker">The load invoker</param>
        /// <exclude />
		public EmployeePaymentTemplateLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
		{
            _LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
            _PayrollCategory = null;
            // Discriminator value for this line type; it must match
            // EmployeePaymentTemplateLine_TypeId because the Type setter rejects any other value.
            _Type = 1;
			OnCreated();
        }

		/// <exclude />
		[Mapped]
		[Column("PayrollCategoryId")]
		public int PayrollCategoryId
		{
			get { return _PayrollCategoryId; }
			set
			{
				// Skips the change events and change detection when the id is unchanged, so
				// reassigning the same value never marks the entity dirty.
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
		private PayrollCategory PayrollCategory
		{
			get
			{
				// The lazy loader fills _PayrollCategory on first access when attached to a
				// context; with no loader the field is returned as it is, possibly null.
				_LazyLoader?.Load(this, "PayrollCategory");
				_LoadInvoker?.Invoke(_PayrollCategory);
				return _PayrollCategory;
			}
			set
			{
				// Compares by reference, so assigning an equal but distinct category object still
				// counts as a change.
				if(ReferenceEquals(_PayrollCategory, value))
				{
					return;
				}

				SendPropertyChanging();
				_PayrollCategory = value;
                SendPropertyChanged("PayrollCategory");

				// Keeps the foreign key in step with the navigation: a null category clears the id
				// to 0 and otherwise takes the category's RecordID.
				if(value != null)
				{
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
		/// Copy constructor.
		/// </summary>
		protected EmployeePaymentTemplateLine(EmployeePaymentTemplateLine source)
			: this()
		{
			Copy(source);
		}

		/// <summary>
		/// Make a copy of the object
		/// </summary>
		/// <param name="other">The one to copy</param>
		/// <exclude />
		protected void Copy(EmployeePaymentTemplateLine other)
		{
			base.Copy(other);
		}

	    /// <summary>
        /// Updates the AmendedAmount to match the Amount after loading.
        /// </summary>
	    public void OnLoaded()
	    {
	        // Resets the working amount to the loaded Amount, so edits made before loading are
	        // discarded; it should run after Amount has been materialised.
	        AmendedAmount = Amount;
	    }

	    /// <summary>
        /// Gets or sets the adjusted amount. To preserve the itemized total
        /// this is necessary to distinguish from the Amount field, which is actually
        /// necessary to be updated to reflect the true Amount.
        /// </summary>
	    public decimal AmendedAmount { get; set; }

	    /// <summary>
        /// Clones the current object.
        /// </summary>
        /// <returns></returns>
        public override ISAPIEmployeePaymentTemplateLineBase Clone()
        {
            // Goes through the copy constructor, so the clone keeps its type and its discriminator
            // of 1.
            return new EmployeePaymentTemplateLine(this);
        }

        /// <summary>
        /// The instance type identifier.
        /// </summary>
        [NonSerialized]
        public static int EmployeePaymentTemplateLine_TypeId = 1;
  	}
}
