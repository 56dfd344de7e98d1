using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for the payroll history of employees.
    /// </summary>
    public interface IEmployeePayrollHistoryRepository : IRepository<ISAPIEmployeePayrollHistory>, IRepositoryBase
    {
    }
}
