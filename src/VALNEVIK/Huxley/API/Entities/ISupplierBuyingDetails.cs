/*
 * A supplier's buying terms: a mutable billing rate, credit limit and cost per hour, plus ABN,
 * credit terms, a double volume discount rate, purchase comment id and tax id number.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISupplierBuyingDetails : IBusinessObject
    {
        IMutableAmount BillingRate { get; }
        IMutableAmount CreditLimit { get; }
        IMutableAmount CostPerHour { get; }
        IABN ABN { get; }
        ITerm CreditTerms { get; }
        double VolumeDiscountRate { get; set; }
        int? PurchaseCommentId { get; set; }
        string TaxIdNumber { get; set; }
    }
}
