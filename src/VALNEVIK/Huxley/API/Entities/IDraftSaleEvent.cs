/*
 * A draft sale contract with a read-only credit term and due date, plus nullable settable flags
 * for BPay, surcharge and tax-inclusive display, and a layout.
 */
using System;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IDraftSaleEvent
    {
        ITerm CreditTerms { get; }
        DateTime DueDate { get; }
        bool? CanApplyBPay { get; set; }
        bool? CanApplySurcharge { get; set; }
        int? Layout { get; set; }
        bool? IsTaxInclusiveOnScreen { get; set; }
    }
}
