/*
 * Declares creation of tax tables, plus a parameterless builder for a new tax table line.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    
    
    public interface ITaxTableFactory : IAggregateFactory<ISAPITaxTable>, IAggregateFactoryBase {
        
        VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPITaxTableLine GetNewLine();
    }
}
