using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using System;
using System.ComponentModel;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Entity class which represents the entity 'StandardEmployeePaymentSummaryField'.<br /><br />
    /// </summary>
    [System.Serializable]
    public class StandardEmployeePaymentSummaryField : ReportableEmployeePaymentSummaryField, ISAPIStandardEmployeePaymentSummaryField
    {
        /// <summary>
        /// The static holds the same Standard kind value as the instance type marker.
        /// </summary>
        [NonSerialized]
        public static int StandardEmployeePaymentSummaryField_TypeId = (int)SAPIEmployeePaymentSummaryFieldType.Standard;

        #region Class Property Declarations

        private void OnCreated()
        {
            // The entity subscribes to its own PropertyChanged event here, which every constructor
            // path reaches through the parameterless constructor.
            PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
        }

        /// <summary>Initializes a new instance of the <see cref="StandardEmployeePaymentSummaryField"/> class.</summary>
        public StandardEmployeePaymentSummaryField() : base()
		{
			// This sets the inherited type marker to the Standard field kind. It is written
			// directly, so construction raises no change event.
			_Type = (int)SAPIEmployeePaymentSummaryFieldType.Standard;
			OnCreated();
		}

		/// <summary>Initializes a new instance of the <see cref="StandardEmployeePaymentSummaryField"/> class.</summary>
		/// <param name="lazyLoader">The lazy loader service.</param>
		/// <param name="loadInvoker">The load invoker service.</param>
		public StandardEmployeePaymentSummaryField(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			// These set the inherited service fields after the parameterless constructor has
			// already run.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion
		
        /// <summary>Initializes a new instance of the <see cref="StandardEmployeePaymentSummaryField"/> class. Called by Clone().</summary>
		/// <param name="source">The source entity.</param>
		protected StandardEmployeePaymentSummaryField(StandardEmployeePaymentSummaryField source) : this()
		{
			Copy(source);
		}

		#region Clone methods
		/// <summary>Copies the values of the <see cref="StandardEmployeePaymentSummaryField"/> instance 'other' to this instance.</summary>
		/// <param name="other">The other.</param>
		protected new void Copy(StandardEmployeePaymentSummaryField other)
        {
            // This hides the base Copy with a narrower parameter type, but only delegates to it.
            // Any fields specific to this type would need copying here.
            base.Copy(other);
        }

        /// <summary>Clones this entity.</summary>
        /// <returns>A clone of this entity.</returns>
        public override ISAPIReportableEmployeePaymentSummaryField Clone()
		{
			// The override returns this subtype, so a clone keeps the Standard kind and its type
			// marker.
			return new StandardEmployeePaymentSummaryField(this); 
		}
        #endregion

    }
}
