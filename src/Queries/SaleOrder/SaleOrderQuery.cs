/*
 * Sale order query with no members of its own, so all of its behavior comes from the generic Query
 * base.
 */
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Queries.SaleOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleOrder
{
    public class SaleOrderQuery : Query<VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrder, ISAPISaleOrder, ISaleOrderCriterion>, ISaleOrderQuery
    {
    }
}
