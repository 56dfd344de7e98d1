/*
 * One month's units, sales and cost of sales in a time billing task register.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface ITimeBillingTaskRegister : IValueObject
    {
        decimal Units { get; set; }
        decimal Sales { get; set; }
        decimal CostOfSales { get; set; }
        int Month { get; set; }
    }
}
