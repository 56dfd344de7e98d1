/*
 * Shapes a time billing line on a sale event template: unit count, unit amount, cost of sales and
 * a nullable account id.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleEventTimeBillingLineTemplate : ISaleEventLineTemplateBase
    {
        decimal UnitCount { get; set; }
        IMutableAmount UnitAmount { get; }
        IMutableAmount CostOfSales { get; }
        int? AccountId { get; set; }
    }
}
