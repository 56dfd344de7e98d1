/*
 * Marks a payment summary field as an exempt fringe benefit and adds no data to
 * ReportablePaymentSummaryField beyond the ExemptFringeBenefit discriminator. Clone calls the
 * protected copy constructor, which runs the parameterless constructor and then copies the source
 * through CopyEntity. Unlike the employee variant, construction subscribes no PropertyChanged
 * handler.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>The ExemptFringeBenefitPaymentSummaryField Entity.
	/// </summary>
	[Serializable]
	public class ExemptFringeBenefitPaymentSummaryField : ReportablePaymentSummaryField, ISAPIExemptFringeBenefitPaymentSummaryField
	{
		#region Constructors
		public ExemptFringeBenefitPaymentSummaryField()
		: base()
		{
			// Runs after base(), so the ExemptFringeBenefit discriminator replaces the base value.
			_Type = (int)ReportablePaymentSummaryFieldTypes.ExemptFringeBenefit;
		}

		public ExemptFringeBenefitPaymentSummaryField(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		protected ExemptFringeBenefitPaymentSummaryField(ExemptFringeBenefitPaymentSummaryField source) : this()
		{
			// this() has already set the discriminator before the source is copied.
			this.Copy(source);
		}

		protected void Copy(ExemptFringeBenefitPaymentSummaryField other)
		{
			// Copies through CopyEntity rather than a base Copy method.
			CopyEntity(other);
			return;
		}

		public override ISAPIReportablePaymentSummaryField Clone()
		{
			// Returns the ISAPIReportablePaymentSummaryField type that the base Clone declares.
			return (new ExemptFringeBenefitPaymentSummaryField(this));
		}
		#endregion
		#region Custom Attributes
		#endregion Custom Attributes
		#region Static Type Discriminator Ids
		/// <summary>
		/// Same number as ExemptFringeBenefitEmployeePaymentSummaryField_TypeId, but it belongs to
		/// the ReportablePaymentSummaryField hierarchy.
		/// </summary>
		[NonSerialized]
		public static int ExemptFringeBenefitPaymentSummaryField_TypeId = 5;
		#endregion
		#region Included Code
		#endregion
	}
}
