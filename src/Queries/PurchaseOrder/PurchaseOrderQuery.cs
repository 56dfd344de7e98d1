/*
 * Provides the purchase order query type by binding the generic Query base to the purchase order
 * entity, its ISAPIPurchaseOrder API shape and the purchase order criterion interface.
 */
using VALNEVIK.Huxley.BusinessLayer.Queries.SaleOrder;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseOrder;
using IPurchaseOrderCriterion = VALNEVIK.Huxley.Services.API.Queries.PurchaseOrder.IPurchaseOrderCriterion;
using IPurchaseOrderQuery = VALNEVIK.Huxley.Services.API.Queries.PurchaseOrder.IPurchaseOrderQuery;
using PurchaseOrderEntity = VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseOrder;
using ISAPIPurchaseOrder = VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPIPurchaseOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseOrder
{
    /// <summary>
    /// The class adds no members, so all of its behaviour comes from Query with these three type
    /// arguments.
    /// </summary>
    public class PurchaseOrderQuery : Query<PurchaseOrderEntity, ISAPIPurchaseOrder, IPurchaseOrderCriterion>,
        IPurchaseOrderQuery
    {
    }
}
