/*
 * A stored line of an employee payment that posts an amount to one account and is split over a
 * list of job allocations; setting the amount writes through to its owner.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Core
{
    public interface IEmployeePaymentEventFinancialLine : IBusinessObject
    {
        IMutableAmount Amount { get; }
        int AccountId { get; set; }
        IList<IEmployeePaymentEventFinancialLineJobAllocation> JobAllocationList { get; }
    }
}
