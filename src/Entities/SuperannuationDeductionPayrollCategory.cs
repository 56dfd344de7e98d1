using System;
using System.Linq;
using System.Collections.Generic;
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
	/// Shared base of the before-tax (8) and after-tax (9) deduction categories, with its own type
	/// id 15.
	/// </summary>
	[Serializable]
	public class SuperannuationDeductionPayrollCategory : SuperannuationPayrollCategory
                                  , VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPISuperannuationDeductionPayrollCategory //SAPI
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

		/// <summary>
		/// Subclass constructors chain here and then overwrite _Type, so 15 remains only on
		/// instances of this class itself.
		/// </summary>
		public SuperannuationDeductionPayrollCategory()
		{
			_Type = 15;
			this.OnCreated();
		}

		/// <summary>
		/// Chains to the parameterless constructor so the type id and handler come first, then
		/// stores the lazy loaders.
		/// </summary>
		public SuperannuationDeductionPayrollCategory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}


        #endregion

        #region Copy

        /// <summary>
        /// Used by derived copy constructors; the chained this() call sets type 15 before Copy
        /// runs.
        /// </summary>
        protected SuperannuationDeductionPayrollCategory(SuperannuationDeductionPayrollCategory source) : this()
        {
             Copy(source);
        }

        protected void Copy(SuperannuationDeductionPayrollCategory other)
        {
            base.Copy(other);
        }

        #endregion

        //CUSTOMCODE: Put your customisations here...

        /// <summary>
        /// Collection of Type ids that represents the SuperannuationDeductionPayrollCategory hierarchy
        /// </summary>
        [NonSerialized]
        public static IEnumerable<Int32> SuperannuationDeductionPayrollCategory_TypeIds = new List<Int32>() { 8, 9, 15 };

    }
}
