/*
 * Sits between the financial line and the line kinds whose amount can be set. It exposes that
 * amount as a non-nullable decimal through IEmployeePayrollDetailsSettableFinancialLine. The
 * interface property maps onto the nullable Amount of the base class. The type id list names the
 * discriminators that belong to this branch.
 */
#pragma warning disable

using System;
using System.Collections.Generic;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.AttributeValidation;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using ISAPIEmployeePayrollDetailsSettableFinancialLine = VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsSettableFinancialLine;
using ISAPIEmployeePayrollDetailsLineBase = VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLineBase;
using IBusinessObject = VALNEVIK.Huxley.API.Core.IBusinessObject;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Utilities.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;

using ILazyLoader = Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public partial class EmployeePayrollDetailsSettableFinancialLine : EmployeePayrollDetailsFinancialLine,
					ISAPIEmployeePayrollDetailsSettableFinancialLine
	                     , IEmployeePayrollDetailsSettableFinancialLine
	{

		/// <summary>
		/// Reading turns a null Amount into 0 via GetValueOrDefault. Writing goes through the
		/// nullable Amount setter, so the decimal(19,6) check and notifications still apply. A line
		/// with null Amount reads as 0, and writing that 0 back stores 0, not null.
		/// </summary>
		[MapPropertyFromAttribute("Amount")]
		decimal IEmployeePayrollDetailsSettableFinancialLine.Amount
		{
			get { return this.Amount.GetValueOrDefault(); }
			set { this.Amount = value; }
		}

        /// <summary>
        /// Includes SalaryWagesLine and HourlyWagesLine, whose classes derive from this one, and
        /// this class's own SettableFinancialLine value.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> EmployeePayrollDetailsSettableFinancialLine_TypeIds = new List<int>()
		    { (int)KnownEmployeePayrollDetailsLineTypes.SalaryWagesLine,
            (int)KnownEmployeePayrollDetailsLineTypes.SuperannuationExpenseLine,
            (int)KnownEmployeePayrollDetailsLineTypes.HourlyWagesLine,
		    (int)KnownEmployeePayrollDetailsLineTypes.ReportableFringeBenefitsAmountLine,
		    (int)KnownEmployeePayrollDetailsLineTypes.ReportableEmployerSuperannuationContributionsLine,
            (int)KnownEmployeePayrollDetailsLineTypes.ProvisionForLeaveLine,
            (int)KnownEmployeePayrollDetailsLineTypes.SettableFinancialLine };

	    public EmployeePayrollDetailsSettableFinancialLine() : base()
	    {
	      
		// Replaced again by any subclass constructor, which runs after this one.
		this._Type = (int)KnownEmployeePayrollDetailsLineTypes.SettableFinancialLine;
	    }

	    public EmployeePayrollDetailsSettableFinancialLine(ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
	    {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
	    }

    }

}
