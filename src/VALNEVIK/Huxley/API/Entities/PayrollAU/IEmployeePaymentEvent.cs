/*
 * Employee payment transfer event carrying the payment method, allocations, delivery action and
 * intention, an optional ETP reason and its payroll lines.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentEvent : ISAPIBaseTransferEvent
    {
        PaymentMethodEmployee PaymentMethod { get; set; }
        /// <summary>
        /// Get-only; each value is an IEmployeePaymentEventAllocation stored under an int key.
        /// </summary>
        IDictionary<int, IEmployeePaymentEventAllocation> EmployeePaymentEventAllocations { get; }
        DocumentAction DeliveryAction { get; set; }
        DocumentAction DeliveryIntention { get; set; }
        /// <summary>
        /// Nullable, so a payment can carry no EtpCodeType reason at all.
        /// </summary>
        EtpCodeType? EtpReason { get; set; }
        IList<IEmployeePaymentEventLineBase> Lines { get; }
    }
}
