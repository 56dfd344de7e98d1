/*
 * Copies superannuation fund entities. It registers the API interface with the concrete entity,
 * does not override GetNewItem so new funds come from AggregateFactory's default, and overrides
 * DuplicateItem to clone a fund and run the copy through SetUidAndTimestamps.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{   
	internal class SuperannuationFundFactory : AggregateFactory<ISAPISuperannuationFund, VALNEVIK.Huxley.BusinessLayer.Entities.SuperannuationFund>, ISuperannuationFundFactory
	{
		#region constructors
		
		// static constructor
		static SuperannuationFundFactory()
		{
			RegisterType(typeof(Huxley.API.Entities.PayrollAU.ISuperannuationFund), typeof(SuperannuationFund));
		}
		
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public SuperannuationFundFactory(IProductProfile profile) : base (profile)
		{
			
		}
		
		#endregion

	    public override ISAPISuperannuationFund DuplicateItem(ISAPISuperannuationFund original)
        {
            // A null original throws here because Clone is called on it without a check.
            ISAPISuperannuationFund result = original.Clone();
            // Only the copy goes through SetUidAndTimestamps; the original fund is left unchanged.
            SetUidAndTimestamps(result);
            return result;
	    }
	}
}
