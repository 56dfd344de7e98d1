/*
 * Holds two purchase order criteria that both match on CardId equality, so either class can be
 * passed as an IPurchaseOrderCriterion to filter by card.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseOrder
{
    /// <summary>
    /// Builds the same CardId equality predicate as PurchaseOrderCardIdCriterion.
    /// </summary>
    public class CardIdCriterion : InvocationCriterion<Entities.PurchaseOrder>, IPurchaseOrderCriterion
    {
        public CardIdCriterion(int id)
        {
            _expression = c => c.CardId == id;
        }
    }

    /// <summary>
    /// Matches purchase orders whose CardId equals the given cardId.
    /// </summary>
    public class PurchaseOrderCardIdCriterion : InvocationCriterion<Entities.PurchaseOrder>, IPurchaseOrderCriterion
    {
        public PurchaseOrderCardIdCriterion(int cardId)
        {
            _expression = p => p.CardId == cardId;
        }
    }
}
