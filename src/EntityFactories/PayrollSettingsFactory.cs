/*
 * Creates payroll settings entities. It registers the settings interface once at type
 * initialisation and builds each new item directly from the parameterless constructor.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PayrollSettingsFactory : AggregateFactory<ISAPIPayrollSettings, PayrollSettings>, IPayrollSettingsFactory
    {
        static PayrollSettingsFactory()
        {
            // Pairs the payroll settings interface with its concrete class. This runs once, before
            // the factory type is first used.
            RegisterType(typeof(IPayrollSettings), typeof(PayrollSettings));
        }

        public PayrollSettingsFactory(IProductProfile profile)
            : base(profile)
        {
        }

        public override ISAPIPayrollSettings GetNewItem()
        {
            // Returns a new, independent settings object on each call.
            return new PayrollSettings();
        }

        public override ISAPIPayrollSettings DuplicateItem(ISAPIPayrollSettings original)
        {
            throw new System.NotImplementedException("static PayrollSettings.DuplicateItem not implemented");
        }
    }
}
