/*
 * Holds one tax line of an employee payment template, linked to a tax payroll category by
 * PayrollCategoryId and by a private navigation property whose setter keeps that key in step.
 * Setters raise change notifications and request change detection only when the value actually
 * changes. Clone copies the line through the protected copy constructor.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class EmployeePaymentTemplateTaxLine : EmployeePaymentTemplateFinancialLine, ISAPIEmployeePaymentTemplateTaxLine
	{
		[NonSerialized]
		public static int EmployeePaymentTemplateTaxLine_TypeId = 2;

		private int _PayrollCategoryId;

		[NonSerialized]
		private TaxPayrollCategory _TaxPayrollCategory;

		/// <summary>
		/// Subscribes the line's own OnPropertyChangedEvent handler to PropertyChanged. All three
		/// constructors reach the parameterless one, so each instance subscribes exactly once.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}
		public EmployeePaymentTemplateTaxLine()
		{
			_TaxPayrollCategory = null;
			_Type = 2;
			OnCreated();
		}

		public EmployeePaymentTemplateTaxLine(ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("PayrollCategoryId")]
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
					SendPropertyChanging();
					_PayrollCategoryId = value;
					SendPropertyChanged("PayrollCategoryId");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		private TaxPayrollCategory TaxPayrollCategory
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "TaxPayrollCategory");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_TaxPayrollCategory);
				}
				return _TaxPayrollCategory;
			}
			set
			{
				if (!object.ReferenceEquals(_TaxPayrollCategory, value))
				{
					SendPropertyChanging();
					_TaxPayrollCategory = value;
					SendPropertyChanged("TaxPayrollCategory");
					if (value != null)
					{
						// The category's RealId becomes the key. The key field is set directly, so
						// no PayrollCategoryId notification is raised. A null category gives 0.
						_PayrollCategoryId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_PayrollCategoryId = 0;
					}
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		protected EmployeePaymentTemplateTaxLine(EmployeePaymentTemplateTaxLine source)
			 : this()
		{
			Copy(source);
		}

		//ISAPIEmployeePaymentTemplateTaxLine
		//=====================================
		[MapPropertyFrom("PayrollCategoryId")]
		public int TaxPayrollCategoryId { get => PayrollCategoryId; set => PayrollCategoryId = value; }

		/// <summary>
		/// The copy constructor runs the parameterless constructor first, so the clone gets type
		/// code 2 and its own handler subscription before Copy runs.
		/// </summary>
		public override ISAPIEmployeePaymentTemplateLineBase Clone()
		{
			return new EmployeePaymentTemplateTaxLine(this);
		}
	}
}
