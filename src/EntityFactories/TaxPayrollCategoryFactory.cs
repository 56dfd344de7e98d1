/*
 * Creates tax payroll categories through the AggregateFactory base. Its static constructor maps
 * ITaxPayrollCategory to TaxPayrollCategory, and the runtime runs it once before the factory is
 * first used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class TaxPayrollCategoryFactory : AggregateFactory<ISAPITaxPayrollCategory, TaxPayrollCategory>, ITaxPayrollCategoryFactory
    {
        public TaxPayrollCategoryFactory(IProductProfile profile) : base(profile)
        {
        }

        static TaxPayrollCategoryFactory()
        {
            RegisterType(typeof(ITaxPayrollCategory), typeof(TaxPayrollCategory));
        }
    }
}
