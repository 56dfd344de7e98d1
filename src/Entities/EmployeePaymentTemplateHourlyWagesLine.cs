/*
 * Models an hourly wages payment template line that ties a payroll category, an optional
 * entitlement payroll category and notes to the amount and hours it inherits. Mapped setters
 * report a change and force change detection only when the value differs. The private navigation
 * setters also keep the matching id field in step. AmendedHours, AmendedAmount and Rate are plain
 * properties, and OnLoaded seeds the first two from the stored Hours and Amount. Clone builds its
 * copy through a protected constructor that runs Copy.
 */
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

[Serializable()]
public class EmployeePaymentTemplateHourlyWagesLine : EmployeePaymentTemplateFinancialAndHourlyLine, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePaymentTemplateHourlyWagesLine, VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentTemplateHourlyWagesLine, VALNEVIK.Huxley.Utilities.Context.ILoadable

{

			private int _PayrollCategoryId;
			private string _Notes;
			private int? _EntitlementPayrollCategoryId;
			[NonSerialized] private PayrollCategory _PayrollCategory;
			[NonSerialized] private PayrollCategory _EntitlementPayrollCategory;
			public EmployeePaymentTemplateHourlyWagesLine()
			{
				_PayrollCategory = null;
				_EntitlementPayrollCategory = null;
				// Matches EmployeePaymentTemplateHourlyWagesLine_TypeId at the end of this class.
				_Type = 6;
			}
			public EmployeePaymentTemplateHourlyWagesLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
			{
				_LazyLoader = lazyLoader;
				_LoadInvoker = loadInvoker;
			}
			[Mapped]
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
						this.SendPropertyChanging();
						_PayrollCategoryId = value;
						this.SendPropertyChanged("PayrollCategoryId");
						((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
					}
				}
			}
			[Mapped]
			[System.ComponentModel.DataAnnotations.StringLength(255)]
			[System.ComponentModel.DataAnnotations.Schema.Column("Notes")]
			public string Notes
			{
				get
				{
					return _Notes;
				}
				set
				{
					// StringLength(255) is only declared on the property; this setter itself does
					// not check length.
					if (_Notes != value)
					{
						this.SendPropertyChanging();
						_Notes = value;
						this.SendPropertyChanged("Notes");
						((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
					}
				}
			}
			[Mapped]
			[System.ComponentModel.DataAnnotations.Schema.Column("EntitlementPayrollCategoryId")]
			public int? EntitlementPayrollCategoryId
			{
				get
				{
					return _EntitlementPayrollCategoryId;
				}
				set
				{
					if (_EntitlementPayrollCategoryId != value)
					{
						this.SendPropertyChanging();
						_EntitlementPayrollCategoryId = value;
						this.SendPropertyChanged("EntitlementPayrollCategoryId");
						((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
					}
				}
			}
			[Mapped]
			private PayrollCategory PayrollCategory
			{
				get
				{
					_LazyLoader?.Load(this, "PayrollCategory");
					_LoadInvoker?.Invoke(_PayrollCategory);
					return _PayrollCategory;
				}
				set
				{
					if (!ReferenceEquals(_PayrollCategory, value))
					{
						this.SendPropertyChanging();
						_PayrollCategory = value;
						this.SendPropertyChanged("PayrollCategory");
						if (value != null)
						{
							// A null category resets PayrollCategoryId to 0, since that id is not
							// nullable.
							_PayrollCategoryId =((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
						}
						else
						{
							_PayrollCategoryId = default(int);
						}
						((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
					}
				}
			}
			[Mapped]
			private PayrollCategory EntitlementPayrollCategory
			{
				get
				{
					_LazyLoader?.Load(this, "EntitlementPayrollCategory");
					_LoadInvoker?.Invoke(_EntitlementPayrollCategory);
					return _EntitlementPayrollCategory;
				}
				set
				{
					if (!ReferenceEquals(_EntitlementPayrollCategory, value))
					{
						this.SendPropertyChanging();
						_EntitlementPayrollCategory = value;
						this.SendPropertyChanged("EntitlementPayrollCategory");
						if (value != null)
						{
							// Unlike PayrollCategory, a null entitlement category leaves the id
							// null rather than 0.
							_EntitlementPayrollCategoryId =((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
						}
						else
						{
							_EntitlementPayrollCategoryId = default(int?);
						}
						((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
					}
				}
			}

			/// <summary>
			/// Alias for PayrollCategoryId: reads and writes pass straight through, so that
			/// property's change check and notifications apply.
			/// </summary>
			[VALNEVIK.Huxley.BusinessLayer.Core.MapPropertyFrom("PayrollCategoryId")]
			public int HourlyWagesPayrollCategoryId
			{
				get { return PayrollCategoryId; }
				set { PayrollCategoryId = value; }
			}

		/// <summary>
		/// Called when the domain object is loaded to make sure the amount and hours are set.
		/// </summary>
		public void OnLoaded()
		{
			// Seeds the amended values from the stored ones; until this runs they stay 0.
			AmendedHours = Hours;
			AmendedAmount = Amount;
		}

		/// <summary>
		/// Carries no Mapped attribute and raises no change notification, so edits to it and the
		/// next two properties are not change-tracked.
		/// </summary>
		public decimal AmendedHours { get; set; }

		public decimal AmendedAmount { get; set; }

		public decimal? Rate { get; set; }

		public override VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePaymentTemplateLineBase Clone()
		{
			return new VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateHourlyWagesLine(this);
		}

		/// <summary>
		/// Unlike the public constructors it does not chain to this(), so a clone's state comes
		/// from Copy and the base constructor.
		/// </summary>
		protected EmployeePaymentTemplateHourlyWagesLine(VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateHourlyWagesLine other)
		{
			Copy(other);
		}

		protected void Copy(VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentTemplateHourlyWagesLine other)
		{
			// Adds no copying of its own; a clone carries what base.Copy copies.
			base.Copy(other);
		}

		[NonSerialized]
		public static int EmployeePaymentTemplateHourlyWagesLine_TypeId = 6;

	}
