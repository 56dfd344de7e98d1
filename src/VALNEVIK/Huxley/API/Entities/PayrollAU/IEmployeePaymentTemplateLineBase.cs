/*
 * Base for template lines: a type code, the id of the owning template, and a flag that marks the
 * line as temporary.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentTemplateLineBase : IBusinessObject
    {
        int Type { get; set; }
        int EmployeePaymentTemplateId { get; set; }
        bool IsTemporary { get; set; }
    }
}
