/*
 * The get-only list of superannuation payroll category references related to a payment summary
 * field.
 */
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface ISuperannuationPaymentSummaryField
    {
        IList<ISuperannuationPaymentSummaryFieldPayrollCategoryRef> RelatedPayrollCategories { get; }
    }
}
