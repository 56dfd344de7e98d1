/*
 * Builds and copies superannuation expense payroll categories through
 * SuperannuationPayrollCategoryFactory. GetNewItem sets the shared superannuation description,
 * turns on printing on the pay advice, chooses the liability schedule calculation basis and takes
 * the percentage from PayrollUtility for the current date. DuplicateItem clones an existing
 * category and runs the copy through SetUidAndTimestamps.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	internal class SuperannuationExpensePayrollCategoryFactory : SuperannuationPayrollCategoryFactory<ISAPISuperannuationExpensePayrollCategory, VALNEVIK.Huxley.BusinessLayer.Entities.SuperannuationExpensePayrollCategory>, ISuperannuationExpensePayrollCategoryFactory
	{
		#region constructors
		
		// static constructor
		static SuperannuationExpensePayrollCategoryFactory()
		{
			RegisterType(typeof(Huxley.API.Entities.PayrollAU.ISuperannuationExpensePayrollCategory), typeof(SuperannuationExpensePayrollCategory));
		}
		
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public SuperannuationExpensePayrollCategoryFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
		
		public override ISAPISuperannuationExpensePayrollCategory GetNewItem()
		{
		    SuperannuationExpensePayrollCategory result = new SuperannuationExpensePayrollCategory();
            result.Description = Languages.NewSuperannuationDescription;
            result.PrintOnPayAdvice = true;
            // The enum member is cast to int because CalculationBasis takes the underlying integer
            // value.
            result.CalculationBasis = (int)SuperannuationCalculationBasis.LiabilitySchedule;
            // The rate depends on the local clock when the item is created, so items created on
            // either side of a date boundary can start with different percentages; a duplicate
            // keeps its original's rate instead.
            result.CalculationBasisPercentage = PayrollUtility.GetAtoDefaultSuperannuationRateFromDate(DateTime.Now);
		    return result;
		}

	    public override ISAPISuperannuationExpensePayrollCategory DuplicateItem(ISAPISuperannuationExpensePayrollCategory original)
        {
            // Clone is called directly on original, so a null original throws.
            ISAPISuperannuationExpensePayrollCategory result = original.Clone();
            // The copy goes through SetUidAndTimestamps before it is returned.
            SetUidAndTimestamps(result);
            return result;	        
	    }
	}
}
