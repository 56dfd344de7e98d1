/*
 * Empty marker interface; IEmployeePayrollHistoryRepository implements it alongside IRepository.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IRepositoryBase
    {
    }
}
