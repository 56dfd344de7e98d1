/*
 * Business object giving the banking details, allocation type and allocation amount of one payment
 * allocation.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IEmployeePaymentTemplateAllocation : IBusinessObject
    {
        IBankingDetails BankingDetails { get; set; }
        AllocationType AllocationType { get; set; }
        decimal AllocationAmount { get; set; }
    }
}
