/*
 * Declares access to employee payroll category registers by extending the periodic value
 * repository keyed by EmployeePayrollCategoryRegistersKey. Registers can be fetched for one or
 * several employee payroll details ids, with or without a year, inside the caller's unit of work.
 * The two existence checks take a data session instead.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    using VALNEVIK.Huxley.API.Services.PayrollAU;
    using System.Collections.Generic;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;

    public interface IEmployeePayrollCategoryRegistersRepository : IPeriodicValueRepository<ISAPIEmployeePayrollCategoryRegisters, EmployeePayrollCategoryRegistersKey>
    {
        IEnumerable<ISAPIEmployeePayrollCategoryRegisters> GetRegistersByEmployeePayrollDetailsAndYear(IUnitOfWork uow, int employeePayrollDetailsId, int year);

        /// <summary>
        /// Overload of the lookup above that takes many employee payroll details ids in one call
        /// instead of a single id.
        /// </summary>
        IEnumerable<ISAPIEmployeePayrollCategoryRegisters> GetRegistersByEmployeePayrollDetailsAndYear(IUnitOfWork uow, IEnumerable<int> employeePayrollDetailsIds, int year);

        IEnumerable<ISAPIEmployeePayrollCategoryRegisters> GetRegistersByEmployeePayrollDetails(IUnitOfWork uow, IEnumerable<int> employeePayrollDetailsIds);

        /// <summary>
        /// Takes an existing registers object together with an employee payroll details id, and
        /// needs no session.
        /// </summary>
        ISAPIEmployeePayrollCategoryRegisters GetNewItem(ISAPIEmployeePayrollCategoryRegisters registers, int employeePayrollDetailsId);

        bool HasReferenceToPayrollCategory(IDataSession dataSession, int payrollCategoryId);

        bool HasRegisters(IDataSession dataSession);
    }
}
