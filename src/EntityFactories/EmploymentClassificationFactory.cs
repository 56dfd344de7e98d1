/*
 * Builds and copies employment classification entities. GetNewItem returns an entity with no
 * defaults applied, and DuplicateItem clones an existing classification and passes the copy
 * through SetUidAndTimestamps, following the same pattern as the payroll category factories.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	internal class EmploymentClassificationFactory : AggregateFactory<ISAPIEmploymentClassification, VALNEVIK.Huxley.BusinessLayer.Entities.EmploymentClassification>, IEmploymentClassificationFactory
	{
		#region constructors
		
		// static constructor
		static EmploymentClassificationFactory()
		{
			RegisterType(typeof(Huxley.API.Entities.PayrollAU.IEmploymentClassification), typeof(EmploymentClassification));
		}
		
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public EmploymentClassificationFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
		
		public override ISAPIEmploymentClassification GetNewItem()
		{
		    // Unlike the category factories, this sets no description or other defaults, so
		    // callers populate every field themselves.
		    return new EmploymentClassification();
		}
        
	    public override ISAPIEmploymentClassification DuplicateItem(ISAPIEmploymentClassification original)
        {
            // Fails on a null original, because Clone is invoked on it directly.
            ISAPIEmploymentClassification result = original.Clone();
            // Only the clone goes through SetUidAndTimestamps; the original is left unchanged.
            SetUidAndTimestamps(result);
            return result;
	    }
	}
}
