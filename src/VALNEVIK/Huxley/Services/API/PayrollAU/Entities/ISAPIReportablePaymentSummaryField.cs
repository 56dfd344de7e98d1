/*
 * Reportable payment summary field that clones as this interface; the exempt fringe benefit and
 * fringe benefit fields build on it.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIReportablePaymentSummaryField : IReportablePaymentSummaryField, ICloneable<ISAPIReportablePaymentSummaryField>
    {
    }
}
