/*
 * Declares creation of purchase orders and their lines. GetNewItem overloads derive an order from
 * a template, a purchase or sale quote, a sale order, an item, or another purchase order.
 * Parameterless methods supply new lines of each kind, including financial and adjustment lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Templates;
    
    public interface IPurchaseOrderFactory : IAggregateFactory<ISAPIPurchaseOrder>, IAggregateFactoryBase {
        ISAPIPurchaseOrderLine GetNewLine();
        ISAPIPurchaseOrderFinancialLine GetNewFinancialLine();
        ISAPIPurchaseOrderFreightLine GetNewFreightLine();
        ISAPIPurchaseOrderHeaderLine GetNewHeaderLine();
        ISAPIPurchaseOrderItemLine GetNewItemLine();
        ISAPIPurchaseOrderSubTotalLine GetNewSubTotalLine();
        ISAPIPurchaseOrderAdjustmentLine GetNewAdjustmentLine();
        ISAPIPurchaseOrderMiscellaneousLine GetNewMiscellaneousLine();
        ISAPIPurchaseOrderProfessionalLine GetNewProfessionalLine();
        ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseOrderTemplate actualEvent);
        ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseQuote source);
        ISAPIPurchaseOrder GetNewItem(ISAPISaleQuote source);
        ISAPIPurchaseOrder GetNewItem(ISAPISaleOrder source);
        /// <summary>
        /// An item alone can seed an order, so this overload needs no other document as its source.
        /// </summary>
        ISAPIPurchaseOrder GetNewItem(ISAPIItem item);
        ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseOrder source);
    }
}
