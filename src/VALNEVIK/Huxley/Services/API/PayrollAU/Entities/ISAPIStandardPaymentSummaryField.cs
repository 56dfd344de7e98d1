/*
 * Standard payment summary field with a list, having only a getter, of references to related
 * payroll categories.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIStandardPaymentSummaryField : IStandardPaymentSummaryField
    {
        IList<IStandardPaymentSummaryFieldPayrollCategoryRef> RelatedPayrollCategories { get; }
    }
}
