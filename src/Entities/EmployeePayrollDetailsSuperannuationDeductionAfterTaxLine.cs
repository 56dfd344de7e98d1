/*
 * Represents a superannuation deduction after tax line that links to its payroll category through
 * the PayrollCategoryId column. It derives directly from the financial line, not from the settable
 * one. Setters skip unchanged values, raise the base notifications and force change detection;
 * setting the category object also writes its id field. Clone builds the copy through the
 * protected copy constructor, which runs the default constructor first.
 */
#pragma warning disable

using System;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.AttributeValidation;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using ISAPIEmployeePayrollDetailsSuperannuationDeductionAfterTaxLine = VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsSuperannuationDeductionAfterTaxLine;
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
	public partial class EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine : EmployeePayrollDetailsFinancialLine,
					ISAPIEmployeePayrollDetailsSuperannuationDeductionAfterTaxLine
	                     , IEmployeePayrollDetailsSuperannuationDeductionAfterTaxLine
	{


        [NonSerialized]
        public static int EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine_TypeId = (int)KnownEmployeePayrollDetailsLineTypes.SuperannuationDeductionAfterTaxLine;
		private int _PayrollCategoryId;
		private SuperannuationDeductionAfterTaxPayrollCategory _SuperannuationDeductionAfterTaxPayrollCategory;

	    public EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine() : base()
	    {
	      
		_SuperannuationDeductionAfterTaxPayrollCategory = null;
		// Assigned after base() so it replaces the discriminators set by the ancestor
		// constructors.
		this._Type = (int)KnownEmployeePayrollDetailsLineTypes.SuperannuationDeductionAfterTaxLine;
	    }

	    /// <summary>
	    /// Chains to this() so the discriminator is set before the loader services are stored.
	    /// </summary>
	    public EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine(ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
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
		public SuperannuationDeductionAfterTaxPayrollCategory SuperannuationDeductionAfterTaxPayrollCategory
		{
			get
			{
				 // Loads the category on demand when a lazy loader is attached; without services,
				 // the field is returned unchanged.
				 _LazyLoader?.Load(this, "SuperannuationDeductionAfterTaxPayrollCategory");
				 _LoadInvoker?.Invoke(this._SuperannuationDeductionAfterTaxPayrollCategory);
               
				return _SuperannuationDeductionAfterTaxPayrollCategory;
			} 
			set
			{
				if (this._SuperannuationDeductionAfterTaxPayrollCategory != value)
				{
					this.SendPropertyChanging();
					this._SuperannuationDeductionAfterTaxPayrollCategory = value;
					this.SendPropertyChanged("SuperannuationDeductionAfterTaxPayrollCategory");
				// The id field is written directly, after the category notification and without
				// one of its own. RealId 3 gives id 3, and null gives 0.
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
		/// Alias over PayrollCategoryId with no MapPropertyFrom attribute, unlike the wages lines;
		/// writes go through that setter.
		/// </summary>
		public int SuperannuationDeductionAfterTaxPayrollCategoryId
		{
			get { return this.PayrollCategoryId; }
			set { this.PayrollCategoryId = value; }
		}

	    public override ISAPIEmployeePayrollDetailsLineBase Clone()
	    {
	      return new EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine(this);
	    }
	    /// <summary>
	    /// This class declares no Copy, so Copy(other) binds to an inherited one, and no code here
	    /// copies PayrollCategoryId or the category.
	    /// </summary>
	    protected EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine(EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine other) : this()
	    {
	      Copy(other);
	    }

    }

}
