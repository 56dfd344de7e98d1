/*
 * Sale event template with shipping data, an optional sales person and referral source, payment
 * and surcharge settings, credit terms and lines.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.Validation;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleEventTemplate : IBusinessEventTemplate, IShipping
    {
        int? SalesPersonId { get; set; }
        int? ReferralSourceId { get; set; }
        int? OnlinePaymentMethod { get; set; }
        int? ShippingMethodId { get; set; }
        /// <summary>
        /// Nullable flags: null is a third state apart from true and false.
        /// </summary>
        bool? CanApplySurcharge { get; set; }
        bool? CanApplyBPay { get; set; }
        ITerm CreditTerms { get; }
        IList<ISaleEventLineTemplateBase> Lines { get; }
    }
}
