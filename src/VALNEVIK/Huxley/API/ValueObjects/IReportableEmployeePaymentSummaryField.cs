/*
 * Business object holding the id of a reportable payment summary field.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IReportableEmployeePaymentSummaryField : IBusinessObject
    {
        int ReportablePaymentSummaryFieldId { get; set; }
    }
}
