/*
 * Extends the financial payment line with an hour count and an optional start and end date, each
 * mapped to its own column. A setter acts only when the value really changes. It then checks the
 * value against the SQL column range, raises the changing notice, stores the value, raises the
 * changed notice and asks the entity services to detect changes. Copy and Reverse run the
 * base-class step first and then handle the added members through the same setters, so validation
 * and notices apply to them too.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    #region System
    using System;
    using System.Collections.Generic;
    using System.Linq;
    #endregion

    #region Framework
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    #endregion
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    

    [Serializable]
	public class EmployeePaymentEventFinancialAndHourlyLine : EmployeePaymentEventFinancialLine, ISAPIEmployeePaymentEventFinancialAndHourlyLine {

		#region Fields

		private decimal _Hours;
		private DateTime? _StartDate;
		private DateTime? _EndDate;
		#endregion

		#region Constructors
		public EmployeePaymentEventFinancialAndHourlyLine()
		{

			
			// The base constructor runs first and sets the type to 11; this assignment replaces
			// it, so an object built here carries 13.
			_Type = 13;

		}

		/// <summary>
		/// Runs the parameterless constructor first, then keeps the loaders that the base class's
		/// navigation getters call before returning a value.
		/// </summary>
		public EmployeePaymentEventFinancialAndHourlyLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Properties
		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Hours")]
		public decimal Hours {
			get {
				return _Hours;
			}
			set {
				if (_Hours != value)
				{
                    try 
                    { 
                        // The converted value is discarded; the call only proves the value fits a
                        // decimal column of precision 19 and scale 6, which leaves 13 digits
                        // before the point. Any failure is rethrown as a DataOutOfRange error
                        // before the field or any notice is touched.
                        global::System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new global::System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (global::System.Exception exc)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DataOutOfRange, exc);
                    }
					SendPropertyChanging();
					_Hours = value;
					SendPropertyChanged("Hours");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("StartDate", TypeName="datetime")]
		public DateTime? StartDate {
			get {
				return _StartDate;
			}
			set {
				if (_StartDate != value)
				{
                    if (value.HasValue)
                    {
                        // Null is stored without a check. A set date must lie within the SQL
                        // datetime range, 1 January 1753 to 31 December 9999, or the setter throws
                        // before changing anything.
                        if (value.Value < (DateTime)(System.Data.SqlTypes.SqlDateTime.MinValue) ||
                            value.Value > (DateTime)(System.Data.SqlTypes.SqlDateTime.MaxValue))
                        {
                            throw new HuxleyDataException(ExceptionCodes.DataOutOfRange, "Invalid Date", new object[] { value });
                        }
                    }
					SendPropertyChanging();
					_StartDate = value;
					SendPropertyChanged("StartDate");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("EndDate", TypeName="datetime")]
		public DateTime? EndDate {
			get {
				return _EndDate;
			}
			set {
				if (_EndDate != value)
				{
                    if (value.HasValue)
                    {
                        if (value.Value < (DateTime)(System.Data.SqlTypes.SqlDateTime.MinValue) ||
                            value.Value > (DateTime)(System.Data.SqlTypes.SqlDateTime.MaxValue))
                        {
                            throw new HuxleyDataException(ExceptionCodes.DataOutOfRange, "Invalid Date", new object[] { value });
                        }
                    }
					SendPropertyChanging();
					_EndDate = value;
					SendPropertyChanged("EndDate");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion



		/// <summary>
		/// Copy the properties from the other EmployeePaymentEventFinancialAndHourlyLine instance into this EmployeePaymentEventFinancialAndHourlyLine instance
		/// </summary>
		/// <param name="other"></param>
		protected void Copy(EmployeePaymentEventFinancialAndHourlyLine other)
		{
			base.Copy (other);
			// The base copy handles Amount and the job splits; Hours and the dates are added here.
			this.Hours = other.Hours;
			this.StartDate = other.StartDate;
			this.EndDate = other.EndDate;
		}

		/// <summary>
		/// Updates the business object so that it is the reverse of its current value
		/// </summary>
		public override void Reverse() 
		{
			base.Reverse ();
			// The base call negates Amount and rebuilds the job allocations with negated amounts.
			// Hours are negated here, so 7.5 becomes -7.5, while the start and end dates stay as
			// they are.
			this.Hours = -(this.Hours);
		}

		
		/// <summary>
		/// Array of types of EmployeePaymentEventFinancialAndHourlyLine
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> EmployeePaymentEventFinancialAndHourlyLine_TypeIds = new List<int>() { (int)EmployeePaymentEventLineTypes.EmployeeExpense, (int)EmployeePaymentEventLineTypes.FinancialAndHourlyEarnings };
	}
}
