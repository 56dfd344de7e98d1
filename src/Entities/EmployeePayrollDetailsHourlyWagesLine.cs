/*
 * Represents an hourly wages payroll detail line. It stores hours worked and a link to a wages
 * payroll category, persisted through the Hours and PayrollCategoryId columns. Each mapped setter
 * skips unchanged values, raises the base class's changing and changed notifications, then calls
 * ForceDetectChanges through IEntityServices. Setting the category object also writes the id
 * field, but setting the id leaves the object alone. Clone works through the protected copy
 * constructor, which runs the default constructor before copying.
 */
#pragma warning disable

using System;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.AttributeValidation;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using ISAPIEmployeePayrollDetailsHourlyWagesLine = VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsHourlyWagesLine;
using ISAPIEmployeePayrollDetailsLineBase = VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLineBase;
using IBusinessObject = VALNEVIK.Huxley.API.Core.IBusinessObject;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Utilities.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;

using ILazyLoader = Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader;
using IEntityServices = VALNEVIK.Huxley.Utilities.Context.IEntityServices;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public partial class EmployeePayrollDetailsHourlyWagesLine : EmployeePayrollDetailsSettableFinancialLine,
					ISAPIEmployeePayrollDetailsHourlyWagesLine
	                     , IEmployeePayrollDetailsHourlyWagesLine
	{


		[NonSerialized]
		public static int EmployeePayrollDetailsHourlyWagesLine_TypeId = (int)KnownEmployeePayrollDetailsLineTypes.HourlyWagesLine;
		private decimal _Hours;
		private int _PayrollCategoryId;
		private WagesPayrollCategory _WagesPayrollCategory;
		private WagesPayrollCategory _updatedWagesPayrollCategory;

	    /// <summary>
	    /// base() runs first, and ancestors such as EmployeePayrollDetailsSettableFinancialLine set
	    /// _Type there. The assignment below runs last, so the instance ends up with the
	    /// HourlyWagesLine discriminator.
	    /// </summary>
	    public EmployeePayrollDetailsHourlyWagesLine() : base()
	    {
	      
		_WagesPayrollCategory = null;
		this._Type = (int)KnownEmployeePayrollDetailsLineTypes.HourlyWagesLine;
	    }

	    /// <summary>
	    /// Chains to this() so the discriminator is set before the loader services are stored.
	    /// </summary>
	    public EmployeePayrollDetailsHourlyWagesLine(ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
	    {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
	    }
		[Mapped]
		[Column("Hours")]
		public decimal Hours
		{
			get
			{
				return _Hours;
			}
			set
			{
				if (_Hours != value)
				{
			
                     // This is only a validity check: the converted SqlDecimal is discarded.
                     // Precision 19 with scale 6 leaves 13 digits before the point, so a value
                     // such as 12345678901234 fails. It is then wrapped in HuxleyDataException
                     // before any notification or assignment happens.
                     try
                     {
						var sqlDecimal = new SqlDecimal(value);
		                SqlDecimal.ConvertToPrecScale(sqlDecimal, 19, 6);
                     }
                     catch (Exception ex)
                     {
						throw new HuxleyDataException(ExceptionCodes.HUX_DataException_InvalidDecimalValue, ex);	
                     }

               	   
					this.SendPropertyChanging();
					_Hours = value; 
					this.SendPropertyChanged("Hours");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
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
		public WagesPayrollCategory WagesPayrollCategory
		{
			get
			{
				 // Loads the reference on first access when a lazy loader is attached. With no
				 // services, both calls are skipped and the field is returned as is.
				 _LazyLoader?.Load(this, "WagesPayrollCategory");
				 _LoadInvoker?.Invoke(this._WagesPayrollCategory);
               
				return _WagesPayrollCategory;
			} 
			set
			{
				if (this._WagesPayrollCategory != value)
				{
					this.SendPropertyChanging();
					this._WagesPayrollCategory = value;
					this.SendPropertyChanged("WagesPayrollCategory");
				// The id field is written directly, so no PayrollCategoryId notification is
				// raised. The WagesPayrollCategory notification above fires while the id still
				// holds its old value. A category whose RealId is 42 sets the id to 42, and null
				// sets it to 0.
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
		/// notifications and change detection.
		/// </summary>
		[Core.MapPropertyFrom("PayrollCategoryId")] // DO not change this!
		public int HourlyWagesPayrollCategoryId
		{
			get { return this.PayrollCategoryId; }
			set { this.PayrollCategoryId = value; }
		}

		/// <summary>
		/// Plain holder with no column mapping, notifications or change detection, and Copy does
		/// not carry it over.
		/// </summary>
		public WagesPayrollCategory UpdatedWagesPayrollCategory
		{
			get { return this._updatedWagesPayrollCategory; }
			set { this._updatedWagesPayrollCategory = value; }
		}

	    protected EmployeePayrollDetailsHourlyWagesLine(EmployeePayrollDetailsHourlyWagesLine source) : this()
	    {
	      Copy(source);
	    }

		/// <summary>
		/// Copies the category id, not the category object, through the alias setter, then calls
		/// base.Copy.
		/// </summary>
		protected new void Copy(EmployeePayrollDetailsHourlyWagesLine other)
	    {
			this.HourlyWagesPayrollCategoryId = other.HourlyWagesPayrollCategoryId;
	    
	      base.Copy (other);
	    }

	    public override ISAPIEmployeePayrollDetailsLineBase Clone()
	    {
	      return new EmployeePayrollDetailsHourlyWagesLine(this);
	    }

    }

}
