/*
 * Read-only job id and amount of a template line's job allocation.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IEmployeePaymentTemplateFinancialLineJobAllocation
    {
        IAmount Amount { get; }
        int JobId { get; }
    }
}
