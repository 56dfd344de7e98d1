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
	/// Entity for before-tax superannuation deduction categories; the discriminator value 8 set in
	/// the constructor must match SuperannuationDeductionBeforeTaxPayrollCategory_TypeId and the
	/// base class's type id list.
	/// </summary>
	[Serializable]
	public class SuperannuationDeductionBeforeTaxPayrollCategory : SuperannuationDeductionPayrollCategory
                                  , VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPISuperannuationDeductionBeforeTaxPayrollCategory //SAPI
	{
		private Int32 _ContributionBasis;
		
		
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

		public SuperannuationDeductionBeforeTaxPayrollCategory()
		{
			// Set before OnCreated so the type id is already in place when handlers are attached;
			// keep equal to SuperannuationDeductionBeforeTaxPayrollCategory_TypeId.
			_Type = 8;
			this.OnCreated();
		}

		/// <summary>
		/// Runs the parameterless constructor first, so the type id and the PropertyChanged handler
		/// are set before the loaders are stored.
		/// </summary>
		public SuperannuationDeductionBeforeTaxPayrollCategory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}


        #endregion

        #region Database Fields


        /// <summary>
		/// Implementation of database field property: ContributionBasis.
		/// </summary>
		[Mapped]
		[Column("ContributionBasis")]
		public Int32 ContributionBasis
		{
			get { return _ContributionBasis; }
			set
			{
				// Equal values return early, so no change notifications are raised and no change
				// detection is forced.
				if(_ContributionBasis != value)
				{
					// Changing is raised before the write and Changed after it; keep this order
					// for listeners that compare old and new values.
					SendPropertyChanging();
					_ContributionBasis = value;

					SendPropertyChanged("ContributionBasis");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        #endregion
        #region Copy

        protected SuperannuationDeductionBeforeTaxPayrollCategory(SuperannuationDeductionBeforeTaxPayrollCategory source) : this()
        {
             Copy(source);
        }

        /// <summary>
        /// Calls the base copy and then copies ContributionBasis.
        /// </summary>
        protected void Copy(SuperannuationDeductionBeforeTaxPayrollCategory other)
        {
            base.Copy(other);
            _ContributionBasis = other._ContributionBasis;
        }

        #endregion

        //CUSTOMCODE: Put your customisations here...

        /// <summary>
        /// Type id of SuperannuationDeductionBeforeTaxPayrollCategory
        /// </summary>
        [NonSerialized]
        public static Int32 SuperannuationDeductionBeforeTaxPayrollCategory_TypeId = 8;

        public override APIEntities.PayrollAU.PayrollCategoryType GetPayrollCategoryType()
        {
            return APIEntities.PayrollAU.PayrollCategoryType.SuperDeductionBeforeTax;
        }
        public ISAPISuperannuationDeductionBeforeTaxPayrollCategory Clone()
        {
            // Goes through the protected copy constructor, so the clone gets type id 8 and its own
            // handler before Copy runs.
            return new SuperannuationDeductionBeforeTaxPayrollCategory(this);
        }

        APIEnums.Payroll.SuperDeductionBeforeTaxContributionBasis APIEntities.PayrollAU.ISuperannuationDeductionBeforeTaxPayrollCategory.ContributionBasis
        {
            // Plain casts between the stored integer and the enum; undefined integers are not
            // rejected.
            get { return (APIEnums.Payroll.SuperDeductionBeforeTaxContributionBasis)ContributionBasis; }
            set { ContributionBasis = (Int32)value; }
        }

    }
}
