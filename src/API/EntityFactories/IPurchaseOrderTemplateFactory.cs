/*
 * Declares creation of purchase order templates. A template can be derived from a purchase order,
 * parameterless methods create template lines of each kind, and Save2Template copies an order into
 * an existing template.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Templates;

    public interface IPurchaseOrderTemplateFactory : IAggregateFactory<ISAPIPurchaseOrderTemplate>, IAggregateFactoryBase {
        /// <summary>
        /// Returns a new template, whereas Save2Template writes into a template the caller already
        /// holds.
        /// </summary>
        ISAPIPurchaseOrderTemplate GetNewItem(ISAPIPurchaseOrder purchaseOrderEvent);
        ISAPIPurchaseOrderLineTemplate GetNewLine();
        ISAPIPurchaseOrderFinancialLineTemplate GetNewFinancialLine();
        ISAPIPurchaseOrderFreightLineTemplate GetNewFreightLine();
        ISAPIPurchaseOrderHeaderLineTemplate GetNewHeaderLine();
        ISAPIPurchaseOrderItemLineTemplate GetNewItemLine();
        ISAPIPurchaseOrderSubTotalLineTemplate GetNewSubTotalLine();
        ISAPIPurchaseOrderMiscellaneousLineTemplate GetNewMiscellaneousLine();
        ISAPIPurchaseOrderProfessionalLineTemplate GetNewProfessionalLine();
        void Save2Template(ISAPIPurchaseOrder purchaseOrder, ISAPIPurchaseOrderTemplate template);
    }
}
