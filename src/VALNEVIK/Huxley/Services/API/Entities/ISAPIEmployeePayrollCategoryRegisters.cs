/*
 * An aggregate root and periodic value keyed by EmployeePayrollCategoryRegistersKey, with a
 * settable payroll category id, type and year. Registers is a get-only sequence of
 * IDecimalRegister values.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIEmployeePayrollCategoryRegisters : IAggregateRoot, IPeriodicValue<EmployeePayrollCategoryRegistersKey>
    {
        int PayrollCategoryId { get; set; }
        int PayrollCategoryType { get; set; }
        IEnumerable<IDecimalRegister> Registers { get; }
        int Year { get; set; }
    }
}
