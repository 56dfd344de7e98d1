using System;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Newtonsoft.Json;
using JsonIgnoreAttribute = Newtonsoft.Json.JsonIgnoreAttribute;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using BusinessLayerEntities = VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using APIEntities = VALNEVIK.Huxley.API.Entities;
using APIEnums = VALNEVIK.Huxley.API.Enums;
using SAPIEntities = VALNEVIK.Huxley.Services.API.Entities;
using SAPIPayrollAUEntities = VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Superannuation field of an employee payment summary, with type id 3; the value set in the
	/// constructor must match SuperannuationEmployeePaymentSummaryField_TypeId.
	/// </summary>
	[Serializable]
	public class SuperannuationEmployeePaymentSummaryField : ReportableEmployeePaymentSummaryField
                                    , VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPISuperannuationEmployeePaymentSummaryField //SAPI
	{
		
		
		#region OnCreated Callback

		private void OnCreated()
		{
            // Adding PropertyChanged event handler: this is necessary when events are overridden from base class.
            // => If event is not overridden, use of partial method OnPropertyChangedEvent for extendibility is possible.
            // => If event is overridden, partial method will not be generated, leaving only the option to use the override

			this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
		}

		#endregion

        #region Constructors

		public SuperannuationEmployeePaymentSummaryField()
		{
			// Set before OnCreated and kept equal to
			// SuperannuationEmployeePaymentSummaryField_TypeId.
			_Type = 3;
			this.OnCreated();
		}

		/// <summary>
		/// Chains to the parameterless constructor so the type id and handler are set before the
		/// loaders are stored.
		/// </summary>
		public SuperannuationEmployeePaymentSummaryField(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}


        #endregion

        #region Copy

        /// <summary>
        /// The chained this() call gives the copy type id 3 and a fresh PropertyChanged handler
        /// before base fields are copied.
        /// </summary>
        protected SuperannuationEmployeePaymentSummaryField(SuperannuationEmployeePaymentSummaryField source) : this()
        {
             Copy(source);
        }

        protected void Copy(SuperannuationEmployeePaymentSummaryField other)
        {
            base.Copy(other);
        }

        #endregion

        //CUSTOMCODE: Put your customisations here...

        /// <summary>
        /// Type id of SuperannuationEmployeePaymentSummaryField
        /// </summary>
        [NonSerialized]
        public static Int32 SuperannuationEmployeePaymentSummaryField_TypeId = 3;


        /// <summary>
        /// Overrides the base Clone, so callers holding the base type still get this subclass back.
        /// </summary>
        public override SAPIPayrollAUEntities.ISAPIReportableEmployeePaymentSummaryField Clone()
        {
            return new SuperannuationEmployeePaymentSummaryField(this);
        }
    }
}
