/*
 * Employee payment template data: number, memo, address, payment method, delivery status and ETP
 * reason, with allocations keyed by int, time allocation data and lines. EmployeeId and the three
 * collections are get-only, so callers change their contents rather than replace them.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Enums.Payroll;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IEmployeePaymentTemplate
    {
        string TransactionNumber { get; set; }
        int EmployeeId { get; }
        int? CategoryId { get; set; }
        string Memo { get; set; }
        string Address { get; set; }
        bool ChequeAlreadyPrinted { get; set; }
        PaymentMethodEmployee PaymentMethod { get; set; }
        IDictionary<int, IEmployeePaymentTemplateAllocation> EmployeePaymentTemplateAllocations { get; }
        DocumentAction DeliveryStatus { get; set; }
        EtpCodeType? EtpReason { get; set; }
        IList<IPayRunTimeAllocationData> TimeAllocationData { get; }
        IList<IEmployeePaymentTemplateLineBase> Lines { get; }
    }
}
