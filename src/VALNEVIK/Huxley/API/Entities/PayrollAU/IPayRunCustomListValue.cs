/*
 * Links a custom list value, at a field index, to a pay run's employee filter.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IPayRunCustomListValue : IBusinessObject
    {
        int FieldIndex { get; set; }
        int ProcessPayrollEmployeeFilterId { get; set; }
        int CustomListValueId { get; set; }
    }
}
