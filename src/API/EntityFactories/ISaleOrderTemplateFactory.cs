/*
 * Declares creation of sale order templates and their lines. GetNewItem derives a template from a
 * sale order, and Save2Template copies a sale order into a template the caller supplies.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Templates;
    
    
    public interface ISaleOrderTemplateFactory : IAggregateFactory<ISAPISaleOrderTemplate>, IAggregateFactoryBase {
        
        ISAPISaleOrderLineTemplate GetNewLine();
        
        ISAPISaleOrderTimeBillingLineTemplate GetNewTimeBillingLine();
        
        ISAPISaleOrderSubTotalLineTemplate GetNewSubTotalLine();
        
        ISAPISaleOrderItemLineTemplate GetNewItemLine();
        
        ISAPISaleOrderHeaderLineTemplate GetNewHeaderLine();
        
        /// <summary>
        /// Financial line templates exist here but not in the sale event template factory, whose
        /// template lines have no financial kind.
        /// </summary>
        ISAPISaleOrderFinancialLineTemplate GetNewFinancialLine();
        
        ISAPISaleOrderFreightLineTemplate GetNewFreightLine();
        
        ISAPISaleOrderTemplate GetNewItem(VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPISaleOrder actualEvent);
        
        ISAPISaleOrderMiscellaneousLineTemplate GetNewMiscellaneousLine();
        
        ISAPISaleOrderProfessionalLineTemplate GetNewProfessionalLine();
        
        /// <summary>
        /// Returns void, so its effect is visible only through the template passed in, which the
        /// caller must already hold.
        /// </summary>
        void Save2Template(ISAPISaleOrder saleOrder, ISAPISaleOrderTemplate template);
    }
}
