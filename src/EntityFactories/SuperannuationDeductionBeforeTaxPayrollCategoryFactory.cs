/*
 * Builds and copies before-tax superannuation deduction categories through
 * SuperannuationPayrollCategoryFactory. The static constructor registers the services-layer
 * interface with the concrete entity. New items get the shared superannuation description and are
 * shown on the pay advice, and duplicates are clones that pass through SetUidAndTimestamps; apart
 * from the types involved, this mirrors the after-tax factory line for line.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	internal class SuperannuationDeductionBeforeTaxPayrollCategoryFactory : SuperannuationPayrollCategoryFactory<ISAPISuperannuationDeductionBeforeTaxPayrollCategory, VALNEVIK.Huxley.BusinessLayer.Entities.SuperannuationDeductionBeforeTaxPayrollCategory>, ISuperannuationDeductionBeforeTaxPayrollCategoryFactory
	{
		#region constructors
		
		// static constructor
		static SuperannuationDeductionBeforeTaxPayrollCategoryFactory()
		{
			// The ISAPI services interface is registered here, as in the after-tax factory, not
			// the Huxley.API.Entities interface that most other factories use.
			RegisterType(typeof(ISAPISuperannuationDeductionBeforeTaxPayrollCategory), typeof(SuperannuationDeductionBeforeTaxPayrollCategory));
		}
		
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public SuperannuationDeductionBeforeTaxPayrollCategoryFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
		
		public override ISAPISuperannuationDeductionBeforeTaxPayrollCategory GetNewItem()
		{
		    SuperannuationDeductionBeforeTaxPayrollCategory result = new SuperannuationDeductionBeforeTaxPayrollCategory();
            // This uses the same description resource as the other superannuation factories, so a
            // new category cannot be told apart by its description alone.
            result.Description = Languages.NewSuperannuationDescription;
            // Defaults to printing on pay advice, and callers must switch it off explicitly.
            result.PrintOnPayAdvice = true;
		    return result;
		}

	    public override ISAPISuperannuationDeductionBeforeTaxPayrollCategory DuplicateItem(ISAPISuperannuationDeductionBeforeTaxPayrollCategory original)
        {
            // The original must not be null, because Clone is called on it directly.
            ISAPISuperannuationDeductionBeforeTaxPayrollCategory result = original.Clone();
            // Only the copy is passed to SetUidAndTimestamps; the original is left untouched.
            SetUidAndTimestamps(result);
            return result;
	    }
	}
}
