/*
 * Builds and copies employee payroll history entities. GetNewItem returns a plain new entity with
 * no defaults set, and DuplicateItem returns a clone of the original; registration comes from the
 * static constructor and other behaviour from AggregateFactory.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	internal class EmployeePayrollHistoryFactory : AggregateFactory<ISAPIEmployeePayrollHistory, VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollHistory>, IEmployeePayrollHistoryFactory
	{
		#region constructors
		
		// static constructor
		static EmployeePayrollHistoryFactory()
		{
			RegisterType(typeof(Huxley.API.Entities.PayrollAU.IEmployeePayrollHistory), typeof(EmployeePayrollHistory));
		}
		
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public EmployeePayrollHistoryFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion
		
		public override ISAPIEmployeePayrollHistory GetNewItem()
		{
		    // No fields are set, so every value keeps whatever the entity's own constructor gives
		    // it.
		    return new EmployeePayrollHistory();
		}
        
	    public override ISAPIEmployeePayrollHistory DuplicateItem(ISAPIEmployeePayrollHistory original)
        {
	        // The clone is returned as is, with no SetUidAndTimestamps call, unlike the other
	        // payroll factories here. Passing null throws because Clone is called on it directly.
	        return original.Clone();
	    }
	}
}
