/*
 * Holds one superannuation expense line of an employee payment template, linked to a payroll
 * category and an expense account through integer keys and private navigation properties. Each
 * scalar setter ignores an equal value. Otherwise it raises the changing and changed notifications
 * and then asks for change detection. The navigation setters keep the matching key field in step
 * with the referenced object. The navigation getters let the lazy loader and the load invoker fill
 * the field before returning it. Clone builds a new line through the protected copy constructor.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class EmployeePaymentTemplateSuperannuationExpenseLine : EmployeePaymentTemplateFinancialLine, ISAPIEmployeePaymentTemplateSuperannuationExpenseLine
	{
		/// <summary>
		/// Type code for this kind of line. The constructor assigns the literal 9 to _Type rather
		/// than reading this field, so the two must be changed together.
		/// </summary>
		[NonSerialized]
		public static int EmployeePaymentTemplateSuperannuationExpenseLine_TypeId = 9;

		private int _PayrollCategoryId;

		private int _ExpenseAccountId;

		[NonSerialized]
		private SuperannuationExpensePayrollCategory _PayrollCategory;

		[NonSerialized]
		private Account _ExpenseAccount;

		public EmployeePaymentTemplateSuperannuationExpenseLine()
		{
			_PayrollCategory = null;
			_ExpenseAccount = null;
			_Type = 9;
		}

		public EmployeePaymentTemplateSuperannuationExpenseLine(ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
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
		[System.ComponentModel.DataAnnotations.Schema.Column("ExpenseAccountId")]
		public int ExpenseAccountId
		{
			get
			{
				return _ExpenseAccountId;
			}
			set
			{
				if (_ExpenseAccountId != value)
				{
					SendPropertyChanging();
					_ExpenseAccountId = value;
					SendPropertyChanged("ExpenseAccountId");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		private SuperannuationExpensePayrollCategory PayrollCategory
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "PayrollCategory");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_PayrollCategory);
				}
				return _PayrollCategory;
			}
			set
			{
				// Compares by reference, so assigning the same object again raises no events. The
				// key is written through its backing field, so only a PayrollCategory notification
				// is raised and no PayrollCategoryId one. Assigning null resets the key to 0.
				if (!object.ReferenceEquals(_PayrollCategory, value))
				{
					SendPropertyChanging();
					_PayrollCategory = value;
					SendPropertyChanged("PayrollCategory");
					if (value != null)
					{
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

		[MappedAttribute]
		private Account ExpenseAccount
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "ExpenseAccount");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_ExpenseAccount);
				}
				return _ExpenseAccount;
			}
			set
			{
				if (!object.ReferenceEquals(_ExpenseAccount, value))
				{
					SendPropertyChanging();
					_ExpenseAccount = value;
					SendPropertyChanged("ExpenseAccount");
					// Same key handling as PayrollCategory: the account's RealId becomes
					// _ExpenseAccountId without an ExpenseAccountId notification, and null gives
					// 0.
					if (value != null)
					{
						_ExpenseAccountId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_ExpenseAccountId = 0;
					}
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Alias of PayrollCategoryId, so reads and writes go through the same field and raise the
		/// same notifications.
		/// </summary>
		public int SuperannuationExpensePayrollCategoryId { get => PayrollCategoryId; set => PayrollCategoryId = value; }

		public override ISAPIEmployeePaymentTemplateLineBase Clone()
		{
			return new EmployeePaymentTemplateSuperannuationExpenseLine(this);
		}

		/// <summary>
		/// this() runs first, setting the type code and clearing both navigation fields, before
		/// Copy fills the new line from other.
		/// </summary>
		protected EmployeePaymentTemplateSuperannuationExpenseLine(EmployeePaymentTemplateSuperannuationExpenseLine other)
			: this()
		{
			Copy(other);
		}
	}
}
