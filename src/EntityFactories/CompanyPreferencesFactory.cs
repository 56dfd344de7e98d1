/*
 * Creates company preferences solely through the inherited generic factory, with no type
 * registrations and only a constructor forwarding the product profile.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;



namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CompanyPreferencesFactory : AggregateFactory<ISAPICompanyPreferences, CompanyPreferences>, ICompanyPreferencesFactory
	{
		public CompanyPreferencesFactory(IProductProfile profile) : base(profile)
		{

		}
	}
}
