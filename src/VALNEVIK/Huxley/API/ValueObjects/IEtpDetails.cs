/*
 * Settable details of an employment termination payment: the death benefit, the early income year
 * and transitional flags, the payment date and an optional code.
 */
using System;
using VALNEVIK.Huxley.Services.API.ValueObjects;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IEtpDetails
    {
        DeathBenefitType DeathBenefit { get; set; }

        bool IsFromEarlyIncomeYear { get; set; }

        bool IsTransitional { get; set; }

        DateTime PaymentDate { get; set; }

        EtpCodeType? EtpCode { get; set; }
    }
}
