/*
 * Builds and copies after-tax superannuation deduction categories. It derives from
 * SuperannuationPayrollCategoryFactory rather than AggregateFactory directly, and its static
 * constructor registers the services-layer interface with the concrete entity. GetNewItem gives a
 * new category the default superannuation description and turns on printing on the pay advice, and
 * DuplicateItem clones an existing category and runs SetUidAndTimestamps on the copy.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	internal class SuperannuationDeductionAfterTaxPayrollCategoryFactory : SuperannuationPayrollCategoryFactory<ISAPISuperannuationDeductionAfterTaxPayrollCategory, VALNEVIK.Huxley.BusinessLayer.Entities.SuperannuationDeductionAfterTaxPayrollCategory>, ISuperannuationDeductionAfterTaxPayrollCategoryFactory
	{
		#region constructors
		
		// static constructor
		static SuperannuationDeductionAfterTaxPayrollCategoryFactory()
		{
			// Unlike most factories here, the key is the ISAPI services interface, not an
			// interface from Huxley.API.Entities.
			RegisterType(typeof(ISAPISuperannuationDeductionAfterTaxPayrollCategory), typeof(SuperannuationDeductionAfterTaxPayrollCategory));
		}
		
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public SuperannuationDeductionAfterTaxPayrollCategoryFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
		
		public override ISAPISuperannuationDeductionAfterTaxPayrollCategory GetNewItem()
		{
		    SuperannuationDeductionAfterTaxPayrollCategory result = new SuperannuationDeductionAfterTaxPayrollCategory();
            // This is the same default description as the before-tax and expense superannuation
            // factories, so new categories of these kinds start with identical text.
            result.Description = Languages.NewSuperannuationDescription;
            // New categories are printed on pay advice by default, and a caller must clear this
            // flag to hide one.
            result.PrintOnPayAdvice = true;
		    return result;
		}

	    public override ISAPISuperannuationDeductionAfterTaxPayrollCategory DuplicateItem(ISAPISuperannuationDeductionAfterTaxPayrollCategory original)
        {
            // Clone is called on the original directly, so a null original throws.
            ISAPISuperannuationDeductionAfterTaxPayrollCategory result = original.Clone();
            // The copy goes through SetUidAndTimestamps before being returned, and the original is
            // not changed.
            SetUidAndTimestamps(result);
            return result;
        }
	}
}
