/*
 * Declares creation of sale orders and their lines. GetNewItem builds an order from a sale order
 * template, GetSaleOrder converts a sale quote, and parameterless methods create lines of each
 * kind.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Templates;
    
    public interface ISaleOrderFactory : IAggregateFactory<ISAPISaleOrder>, IAggregateFactoryBase {
        ISAPISaleOrderLine GetNewLine();
        ISAPISaleOrderTimeBillingLine GetNewTimeBillingLine();
        ISAPISaleOrderSubTotalLine GetNewSubTotalLine();
        ISAPISaleOrderItemLine GetNewItemLine();
        ISAPISaleOrderHeaderLine GetNewHeaderLine();
        ISAPISaleOrderFinancialLine GetNewFinancialLine();
        ISAPISaleOrderFreightLine GetNewFreightLine();
        ISAPISaleOrder GetNewItem(ISAPISaleOrderTemplate actualEvent);
        /// <summary>
        /// Quote conversion is named GetSaleOrder rather than being a GetNewItem overload, so
        /// callers must look for it under a separate name.
        /// </summary>
        ISAPISaleOrder GetSaleOrder(ISAPISaleQuote source);
        ISAPISaleOrderAdjustmentLine GetNewAdjustmentLine();
        ISAPISaleOrderMiscellaneousLine GetNewMiscellaneousLine();
        ISAPISaleOrderProfessionalLine GetNewProfessionalLine();
    }
}
