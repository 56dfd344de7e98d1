/*
 * Maps a reportable payment summary field id to a payroll category id and that category's type,
 * held as an int.
 */
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIReportablePaymentSummaryFieldPayrollCategoryMap
    {
        int ReportablePaymentSummaryFieldId { get; set; }
        int PayrollCategoryId { get; set; }
        int PayrollCategoryType { get; set; }
    }
}
