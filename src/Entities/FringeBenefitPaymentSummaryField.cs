using System;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Fringe benefit field type for payment summaries, using type id 4 like the employee variant.
	/// </summary>
	[Serializable]
	public class FringeBenefitPaymentSummaryField : ReportablePaymentSummaryField, ISAPIFringeBenefitPaymentSummaryField
	{
		[NonSerialized]
		public static int FringeBenefitPaymentSummaryField_TypeId = 4;

		/// <summary>
		/// Initializes a new instance of the <see cref="FringeBenefitPaymentSummaryField"/> class.
		/// </summary>
		public FringeBenefitPaymentSummaryField(){			_Type= 4;			}

		/// <summary>
		/// Initializes a new instance of the <see cref="FringeBenefitPaymentSummaryField"/> class.
		/// </summary>
		/// <param name="lazyLoader">the lazy loader</param>
		/// <param name="loadInvoker">the load invoker</param>
		public FringeBenefitPaymentSummaryField(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Initializes a FringeBenefitPaymentSummaryField based on another FringeBenefitPaymentSummaryField
		/// </summary>
		/// <param name="source"> the source FringeBenefitPaymentSummaryField</param>
		protected FringeBenefitPaymentSummaryField(FringeBenefitPaymentSummaryField source) : this()
		{
			Copy(source);
		}

		/// <summary>
		/// Copy this FringeBenefitPaymentSummaryField with the source.
		/// </summary>
		/// <param name="other"> the source FringeBenefitPaymentSummaryField</param>
		protected void Copy(FringeBenefitPaymentSummaryField other)
		{
			// Copies through CopyEntity directly instead of a base Copy, unlike the employee
			// variant.
			CopyEntity(other);
		}

		/// <summary>
		/// Clone this FringeBenefitPaymentSummaryField into a new FringeBenefitPaymentSummaryField
		/// </summary>
		/// <returns> The new FringeBenefitPaymentSummaryField</returns>
		public override ISAPIReportablePaymentSummaryField Clone()
		{
			var newFringeBenefitPaymentSummaryField = new FringeBenefitPaymentSummaryField(this);
			return newFringeBenefitPaymentSummaryField;
		}
	}
}
