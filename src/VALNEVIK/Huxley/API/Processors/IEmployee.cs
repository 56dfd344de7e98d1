/*
 * Exposes an employee's pay allocations as a dictionary keyed by int.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Processors
{
    public interface IEmployee
    {
        IDictionary<int, IEmployeePayAllocation> PayAllocations { get; }
    }
}
