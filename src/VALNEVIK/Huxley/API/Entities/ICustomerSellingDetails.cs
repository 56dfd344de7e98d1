/*
 * A selling contract holding mutable billing rate and credit limit amounts, plus non-nullable tax
 * code and freight tax code ids.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICustomerSellingDetails
    {
        IMutableAmount BillingRate { get; }
        IMutableAmount CreditLimit { get; }
        int TaxCodeId { get; set; }
        int FreightTaxCodeId { get; set; }
    }
}
