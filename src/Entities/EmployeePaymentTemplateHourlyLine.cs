/*
 * Models a payment template line measured in hours, with an optional start and end date. Each
 * setter acts only on a real change. It first checks the value against what the database column
 * can hold and throws DalOutOfRange if it does not fit. Only then does it raise change
 * notifications and force change detection.
 */
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

[Serializable()]
public class EmployeePaymentTemplateHourlyLine : EmployeePaymentTemplateLineBase, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePaymentTemplateHourlyLine, VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentTemplateHourlyLine
    {
			private decimal _Hours;
			private DateTime? _StartDate;
			private DateTime? _EndDate;
			public EmployeePaymentTemplateHourlyLine()
			{
				// 12 is one of the two ids in EmployeePaymentTemplateHourlyLine_TypeIds.
				_Type = 12;
			}
			/// <summary>
			/// Chains to this() so _Type is set before the loaders are stored.
			/// </summary>
			public EmployeePaymentTemplateHourlyLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
			{
				_LazyLoader = lazyLoader;
				_LoadInvoker = loadInvoker;
			}
			[Mapped]
			[System.ComponentModel.DataAnnotations.Schema.Column("Hours")]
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
					try
					{
						// Same fit test as a decimal column of precision 19 and scale 6: only the
						// exception matters, and a value with more than 13 digits before the point
						// is rejected.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (System.Exception ex)
					{
						throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.DalOutOfRange, ex);
					}

						this.SendPropertyChanging();
						_Hours = value;
						this.SendPropertyChanged("Hours");
						((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
					}
				}
			}
			[Mapped]
			[System.ComponentModel.DataAnnotations.Schema.Column("StartDate", TypeName = "datetime")]
			public DateTime? StartDate
			{
				get
				{
					return _StartDate;
				}
				set
				{
					if (_StartDate != value)
					{
					// Null clears the date without a range check; a non-null value outside
					// SqlDateTime's range, such as DateTime.MinValue, is rejected before any field
					// changes.
					if (value != null)
					{
						if (value.Value < (System.Data.SqlTypes.SqlDateTime.MinValue).Value || value.Value > (System.Data.SqlTypes.SqlDateTime.MaxValue).Value)
						{
							throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.DalOutOfRange, "Invalid Date", new object[] { value });
						}
					}

						this.SendPropertyChanging();
						_StartDate = value;
						this.SendPropertyChanged("StartDate");
						((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
					}
				}
			}
			[Mapped]
			[System.ComponentModel.DataAnnotations.Schema.Column("EndDate", TypeName = "datetime")]
			public DateTime? EndDate
			{
				get
				{
					return _EndDate;
				}
				set
				{
					if (_EndDate != value)
					{
					if (value != null)
					{
						// Same range check as StartDate, applied independently; nothing here
						// compares the two dates.
						if (value.Value < (System.Data.SqlTypes.SqlDateTime.MinValue).Value || value.Value > (System.Data.SqlTypes.SqlDateTime.MaxValue).Value)
						{
							throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.DalOutOfRange, "Invalid Date", new object[] { value });
						}
					}

						this.SendPropertyChanging();
						_EndDate = value;
						this.SendPropertyChanged("EndDate");
						((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
					}
				}
			}

		[NonSerialized]
		public static IEnumerable<int> EmployeePaymentTemplateHourlyLine_TypeIds = new List<int>()
		{
			4,
			12
		};

	}
