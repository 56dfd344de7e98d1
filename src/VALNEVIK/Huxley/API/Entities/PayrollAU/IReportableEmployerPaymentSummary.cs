/*
 * A reportable employer payment summary amount for an employee, with the generated figure and the
 * stored figure.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IReportableEmployerPaymentSummary
    {
        int EmployeeId { get; set; }
        int EmployeePayrollDetailsId { get; set; }
        int ReportablePaymentSummaryFieldID { get; set; }
        /// <summary>
        /// Both amounts are nullable, so either may be absent independently of the other.
        /// </summary>
        decimal? GeneratedAmount { get; set; }
        decimal? Amount { get; set; }
    }
}
