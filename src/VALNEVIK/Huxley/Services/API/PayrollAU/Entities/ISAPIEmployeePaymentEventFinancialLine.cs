/*
 * Financial line of a payment event with an account id and a list of job allocations.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEventFinancialLine : IEmployeePaymentEventFinancialLine
    {
        int AccountId { get; set; }
        /// <summary>
        /// The property has no setter, so the list itself cannot be swapped through this interface.
        /// </summary>
        IList<IEmployeePaymentEventFinancialLineJobAllocation> JobAllocationList { get; }
    }
}
