/*
 * Employee payment template job allocation exposing job id and an IAmount, both get-only, unlike
 * the event allocation.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.ValueObjects
{
    public interface ISAPIEmployeePaymentTemplateFinancialLineJobAllocation : IEmployeePaymentTemplateFinancialLineJobAllocation
    {
        int JobId { get; }
        IAmount Amount { get; }
    }
}
