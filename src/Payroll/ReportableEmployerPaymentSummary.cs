/*
 * Plain data holder linking an employee and a payroll-details record to a reportable payment
 * summary field, with an optional generated amount beside an optional amount.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.Payroll
{
    public class ReportableEmployerPaymentSummary : IReportableEmployerPaymentSummary
    {
        public int EmployeeId { get; set; }
        public int EmployeePayrollDetailsId { get; set; }
        public int ReportablePaymentSummaryFieldID { get; set; }
        public decimal? GeneratedAmount { get; set; }
        public decimal? Amount { get; set; }
    }
}
