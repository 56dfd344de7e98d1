using System;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Fringe benefit field type for employee payment summaries, marked by type id 4.
	/// </summary>
	[Serializable]
	public class FringeBenefitEmployeePaymentSummaryField : ReportableEmployeePaymentSummaryField, ISAPIFringeBenefitEmployeePaymentSummaryField
	{
		[NonSerialized]
		public static int FringeBenefitEmployeePaymentSummaryField_TypeId = 4;

		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

        /// <summary>
		/// Initializes a new instance of the <see cref="FringeBenefitEmployeePaymentSummaryField"/> class.
		/// </summary>
		public FringeBenefitEmployeePaymentSummaryField()
		{			
			// Must stay equal to FringeBenefitEmployeePaymentSummaryField_TypeId; the constructor
			// uses the literal rather than the field.
			_Type= 4;
			// Subscribes to the instance's own PropertyChanged; every constructor chains here, so
			// each instance subscribes exactly once.
			OnCreated();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FringeBenefitEmployeePaymentSummaryField"/> class.
		/// </summary>
		/// <param name="lazyLoader">the lazy loader</param>
		/// <param name="loadInvoker">the load invoker</param>
		public FringeBenefitEmployeePaymentSummaryField(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Initializes a FringeBenefitEmployeePaymentSummaryField based on another FringeBenefitEmployeePaymentSummaryField
		/// </summary>
		/// <param name="source"> the source FringeBenefitEmployeePaymentSummaryField</param>
		protected FringeBenefitEmployeePaymentSummaryField(FringeBenefitEmployeePaymentSummaryField source) : this()
		{
			Copy(source);
		}

		/// <summary>
		/// Copy this FringeBenefitEmployeePaymentSummaryField with the source.
		/// </summary>
		/// <param name="other"> the source FringeBenefitEmployeePaymentSummaryField</param>
		protected void Copy(FringeBenefitEmployeePaymentSummaryField other)
		{
			// Delegates to the base copy, as this type adds no fields of its own.
			base.Copy(other);
		}

		/// <summary>
		/// Clone this FringeBenefitEmployeePaymentSummaryField into a new FringeBenefitEmployeePaymentSummaryField
		/// </summary>
		/// <returns> The new FringeBenefitEmployeePaymentSummaryField</returns>
		public override ISAPIReportableEmployeePaymentSummaryField Clone()
		{
			var newFringeBenefitEmployeePaymentSummaryField = new FringeBenefitEmployeePaymentSummaryField(this);
			return newFringeBenefitEmployeePaymentSummaryField;
		}
	}
}
