/*
 * A pay allocation contract that pairs an AllocationType with settable IBankingDetails.
 */
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IEmployeePayAllocation
    {
        AllocationType AllocationType { get; set; }
        IBankingDetails BankingDetails { get; set; }
    }
}
