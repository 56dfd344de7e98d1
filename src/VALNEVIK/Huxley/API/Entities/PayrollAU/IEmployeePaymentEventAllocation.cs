/*
 * One allocation of an employee payment, as an IBusinessObject: banking details, an allocation
 * type and a decimal amount.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentEventAllocation : IBusinessObject
    {
        IBankingDetails BankingDetails { get; set; }
        AllocationType AllocationType { get; set; }
        decimal AllocationAmount { get; set; }
    }
}
