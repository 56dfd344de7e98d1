/*
 * Represents a salary wages payroll detail line linked to a general payroll category through the
 * PayrollCategoryId column. Setters skip unchanged values, raise the base class's notifications
 * and then force change detection; setting the PayrollCategory object also writes its id field.
 * The default constructor fixes the SalaryWagesLine discriminator and hooks
 * OnPropertyChangedEvent. Clone copies through the protected copy constructor.
 */
#pragma warning disable

using System;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.AttributeValidation;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using ISAPIEmployeePayrollDetailsLine = VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLine;
using ISAPIEmployeePayrollDetailsLineBase = VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLineBase;
using IBusinessObject = VALNEVIK.Huxley.API.Core.IBusinessObject;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Utilities.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;

using ILazyLoader = Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader;
using IEntityServices = VALNEVIK.Huxley.Utilities.Context.IEntityServices;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public partial class EmployeePayrollDetailsLine : EmployeePayrollDetailsSettableFinancialLine,
					ISAPIEmployeePayrollDetailsLine
	                     , IEmployeePayrollDetailsLine
	{


        [NonSerialized]
        public static int EmployeePayrollDetailsLine_TypeId = (int)KnownEmployeePayrollDetailsLineTypes.SalaryWagesLine;
		private int _PayrollCategoryId;
		private PayrollCategory _PayrollCategory;
		private WagesPayrollCategory _updatedWagesPayrollCategory;

	    /// <summary>
	    /// Hooks OnPropertyChangedEvent to this instance's PropertyChanged, so it runs after each
	    /// change notification sent by the setters.
	    /// </summary>
	    private void OnCreated()
	    {
         PropertyChanged += this.OnPropertyChangedEvent;
	    }

	    public EmployeePayrollDetailsLine() : base()
	    {
	      
		_PayrollCategory = null;
		// Assigned after base() has run, so it replaces the discriminator set by the ancestor
		// constructors.
		this._Type = (int)KnownEmployeePayrollDetailsLineTypes.SalaryWagesLine;
	      OnCreated();
	    }

	    public EmployeePayrollDetailsLine(ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
	    {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
	    }

		[Mapped]
		[Column("PayrollCategoryId")]
		public int PayrollCategoryId
		{
			get
			{
				return _PayrollCategoryId;
			}
			set
			{
				if (_PayrollCategoryId != value)
				{
					this.SendPropertyChanging();
					_PayrollCategoryId = value; 
					this.SendPropertyChanged("PayrollCategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public PayrollCategory PayrollCategory
		{
			get
			{
				 _LazyLoader?.Load(this, "PayrollCategory");
				 _LoadInvoker?.Invoke(this._PayrollCategory);
               
				return _PayrollCategory;
			} 
			set
			{
				if (this._PayrollCategory != value)
				{
					this.SendPropertyChanging();
					this._PayrollCategory = value;
					this.SendPropertyChanged("PayrollCategory");
				// The id field is written directly, with no PayrollCategoryId notification, and
				// after the PayrollCategory notification. RealId 7 gives id 7, and null gives 0.
				if (value != null)
				{
					this._PayrollCategoryId = ((IEntityServices)value).RealId;
				}
				else
				{
					this._PayrollCategoryId = 0;
				}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Alias over PayrollCategoryId; writes go through that setter and so raise its
		/// notifications.
		/// </summary>
		[Core.MapPropertyFrom("PayrollCategoryId")] // DO not change this!
		public int SalaryWagesPayrollCategoryId
		{
			get { return this.PayrollCategoryId; }
			set { this.PayrollCategoryId = value; }
		}

		/// <summary>
		/// Typed as WagesPayrollCategory although the navigation above is a PayrollCategory. It is
		/// unmapped, raises no notifications and is not copied by Copy.
		/// </summary>
		public WagesPayrollCategory UpdatedWagesPayrollCategory
		{
			get { return this._updatedWagesPayrollCategory; }
			set { this._updatedWagesPayrollCategory = value; }
		}

	    protected EmployeePayrollDetailsLine(EmployeePayrollDetailsLine source) : this()
	    {
	      Copy(source);
	    }

		/// <summary>
		/// Copies only the category id, through its setter, before calling base.Copy.
		/// </summary>
		protected new void Copy(EmployeePayrollDetailsLine other)
	    {
			this.PayrollCategoryId = other.PayrollCategoryId;
	    
	      base.Copy (other);
	    }

	    public override ISAPIEmployeePayrollDetailsLineBase Clone()
	    {
	      return new EmployeePayrollDetailsLine(this);
	    }

    }

}
