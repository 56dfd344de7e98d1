/*
 * Builds and copies deduction payroll category entities. GetNewItem returns a fresh entity with a
 * default description, a per-pay calculation basis, no limit and every percentage and amount set
 * to zero. DuplicateItem clones an existing category and runs the copy through SetUidAndTimestamps
 * before returning it; the type registration and the remaining behaviour come from
 * AggregateFactory.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	internal class DeductionPayrollCategoryFactory : AggregateFactory<ISAPIDeductionPayrollCategory, VALNEVIK.Huxley.BusinessLayer.Entities.DeductionPayrollCategory>, IDeductionPayrollCategoryFactory
	{
		#region constructors
		
		// static constructor
		static DeductionPayrollCategoryFactory()
		{
			RegisterType(typeof(Huxley.API.Entities.PayrollAU.IDeductionPayrollCategory), typeof(DeductionPayrollCategory));
		}
		
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public DeductionPayrollCategoryFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
		
		/// <summary>
		/// Every figure starts at zero, so a new deduction carries no percentage or amount until a
		/// caller sets one.
		/// </summary>
		public override ISAPIDeductionPayrollCategory GetNewItem()
		{
		    DeductionPayrollCategory result = new DeductionPayrollCategory();
            result.Description = Languages.NewDeductionDescription;
            result.CalculationBasisPercentage = 0;
            result.CalculationBasisAmount = 0;
            // The enum members are cast to int because these properties take the enum's underlying
            // integer rather than the enum type.
            result.CalculationBasisPeriod = (int)DeductionCalculationBasisPeriod.Pay;
            // NoLimit is chosen, so LimitPercentage and LimitAmount stay at zero alongside it.
            result.LimitType = (int)PayrollCategoryLimit.NoLimit;
            result.LimitPercentage = 0;
            result.LimitAmount = 0;
            result.LimitBasisPeriod = (int)PayrollLimitBasisPeriod.Pay;
		    return result;
		}

	    public override ISAPIDeductionPayrollCategory DuplicateItem(ISAPIDeductionPayrollCategory original)
        {
            // Clone is called directly on original, so passing null throws here.
            ISAPIDeductionPayrollCategory result = original.Clone();
            // The copy goes through SetUidAndTimestamps before it is returned.
            SetUidAndTimestamps(result);
            return result;	        
	    }
	}
}
