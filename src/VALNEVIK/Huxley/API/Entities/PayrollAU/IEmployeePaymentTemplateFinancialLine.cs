/*
 * Financial part of an employee payment template line: a non-nullable account id, a get-only
 * mutable amount and a get-only list of job allocations.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentTemplateFinancialLine
    {
        int AccountId { get; set; }
        IMutableAmount Amount { get; }
        IList<IEmployeePaymentTemplateFinancialLineJobAllocation> JobAllocationList { get; }
    }
}
