/*
 * Marks an employee payment summary field as an exempt fringe benefit. It adds no data of its own
 * to ReportableEmployeePaymentSummaryField, only the ExemptFringeBenefit discriminator. Each
 * instance subscribes OnPropertyChangedEvent to its own PropertyChanged event when constructed.
 * Clone goes through the protected copy constructor, which runs the parameterless constructor and
 * then the base Copy.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>The ExemptFringeBenefitEmployeePaymentSummaryField Entity.
	/// </summary>
	[Serializable]
	public class ExemptFringeBenefitEmployeePaymentSummaryField : ReportableEmployeePaymentSummaryField, ISAPIExemptFringeBenefitEmployeePaymentSummaryField
	{
		private void OnCreated()
		{
			// Every constructor chains to the parameterless one, so each instance subscribes
			// exactly once, clones included.
			PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}
		#region Constructors
		public ExemptFringeBenefitEmployeePaymentSummaryField()
		: base()
		{
			// Runs after base(), replacing the base discriminator with ExemptFringeBenefit.
			_Type = (int)ReportableEmployeePaymentSummaryFieldTypes.ExemptFringeBenefit;
			OnCreated();
		}

		public ExemptFringeBenefitEmployeePaymentSummaryField(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		protected ExemptFringeBenefitEmployeePaymentSummaryField(ExemptFringeBenefitEmployeePaymentSummaryField source) : this()
		{
			// this() runs first, so a clone gets its discriminator and event subscription before
			// the base fields are copied.
			this.Copy(source);
		}

		protected void Copy(ExemptFringeBenefitEmployeePaymentSummaryField other)
		{
			// There are no fields of its own to copy, so the base Copy does all the work.
			base.Copy(other);
			return;
		}

		public override ISAPIReportableEmployeePaymentSummaryField Clone()
		{
			// Returns the interface type that the base Clone declares, so callers get the derived
			// class without a cast inside.
			return (new ExemptFringeBenefitEmployeePaymentSummaryField(this));
		}
		#endregion
		#region Custom Attributes
		#endregion Custom Attributes
		#region Static Type Discriminator Ids
		/// <summary>
		/// Static discriminator number for the employee payment summary field hierarchy.
		/// </summary>
		[NonSerialized]
		public static int ExemptFringeBenefitEmployeePaymentSummaryField_TypeId = 5;
		#endregion
		#region Included Code
		#endregion
	}
}
